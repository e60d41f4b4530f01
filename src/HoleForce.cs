/*
 * While the object tagged BolaGolf stays in this trigger, and an object tagged Main Ball exists,
 * it gets an impulse toward the hole's position and downward on every physics step.
 */
using UnityEngine;

public class HoleForce : MonoBehaviour {
	public float Radius = 0.5f;
	public float Force = 20.0f;
	
	public void OnTriggerStay(Collider other) {
		GameObject ball = GameObject.FindWithTag("Main Ball");
		if (ball)
		{
			GameObject particle = GameObject.FindWithTag("BolaGolf");
			
			if (other == particle.collider)
			{
				var holePos = transform.position;
				
				Vector3 dir = holePos - particle.transform.position;
				dir.Normalize();
				
				// Setting y after normalizing gives a fixed downward part, so the impulse lies
				// between Force and about 1.41 times Force depending on horizontal offset.
				dir.y = -1.0f;
				particle.rigidbody.AddForce(dir * Force, ForceMode.Impulse);
			}
		}
	}
}
