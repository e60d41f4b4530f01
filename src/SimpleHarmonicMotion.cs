using UnityEngine;

/// <summary>
/// This script simulates a movement that have two parameters: amplitude and frecuency. There are two movements: MAIN and NOISE
/// MAIN - This is the fundamental movement that the entity will do. The direction of the movement is a vector (Vector3) as the same
///  time as the movement depends on the amplitude (distance factor of the movement) and frequency (how many oscilations by second).
/// NOISE - Is a movement that we could add to the MAIN movement to simulate the move by hand, so don't let the entity be to rigid.
/// TimeOffset - Sometimes two or more entities have the same movement but we don't want them to be move at the same time, so we could
///  set a timeOffset that shifts the phase of the main movement.
/// </summary>
public class SimpleHarmonicMotion : MonoBehaviour {
	
	public float MainMovementAmplitude;
	public float MainMovementFrecuency;
	public float NoiseAmplitude;
	public float NoiseFrecuency;
	public Vector3 MainMovementDirectorVector;
	public Vector3 NoiseMovementDirectorVector;
	public float TimeOffset; 
	
	private Vector3 mInitialPosition;
	private Vector3 mMainMovementVector;
	private Vector3 mNoiseMovementVector;
	
	// Use this for initialization
	void Start () {
		mInitialPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		//the formula of \a x*sin(w*t*2*pi) sets the amplitute in x and the frecuency w (oscillations by second)
		//in the variable t (seconds).
		mMainMovementVector = MainMovementDirectorVector.normalized*
		                      (MainMovementAmplitude/2)*
			                   Mathf.Sin(TimeOffset + Time.fixedTime*2*Mathf.PI*MainMovementFrecuency);
		// Noise has no phase offset.
		mNoiseMovementVector = NoiseMovementDirectorVector.normalized*
		                       NoiseAmplitude*
			                   Mathf.Cos(Time.fixedTime*2*Mathf.PI*NoiseFrecuency);
		
		// Offsets are added to the position captured in Start, so they never build up frame by
		// frame.
		transform.position = mInitialPosition + mMainMovementVector + mNoiseMovementVector;
	}
}
