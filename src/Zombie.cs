using UnityEngine;

/// <summary>
/// This script is for the Zombie character. It shows or hides parts of the character
/// </summary>
public class Zombie : MonoBehaviour
{
	/// <summary>
	/// Finds the objects by name each call, so they must exist in the scene with these exact names.
	/// </summary>
	public void CharacterSpecificSetVisible(bool visible)
	{
		//devolviendo la visibilidad de los brazos
		
		//para el brazo derecho...
		GameObject bbAux = GameObject.Find("BrazoA");
		//necesario para que deje de ser transparente
		bbAux.renderer.enabled = visible;

		//Para volver a mostrar el backpack
		GameObject backAux = GameObject.Find("ZombieBaja");
		//necesario para que deje de ser transparente
		backAux.renderer.enabled = visible;
	}
}
