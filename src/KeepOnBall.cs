using UnityEngine;

//Asociado a la bola logica. Hace que este siempre en la bola fisica
//ahora que son independientes (porque ya me molesta)
public class KeepOnBall : MonoBehaviour {
	
	private GameObject mPhysicBall;
	private Vector3 mOffset;
	
	void Start () {
		mPhysicBall = GameObject.FindWithTag("BolaGolf");
		mOffset = transform.position - mPhysicBall.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 physicPos = mPhysicBall.transform.position;
		// Keeps a fixed offset from the physical ball every frame.
		transform.position = physicPos + mOffset;
	}
}
