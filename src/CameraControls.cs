/*
 * Orbits the camera around Target on every LateUpdate, after finding the GameManager and the
 * player's Standby component on first use. Right-button mouse drags change the yaw mX and the
 * pitch mY. After the button is released, the last drag keeps turning the camera as inertia that
 * fades out. UpdatePosition then places the camera from those angles. In keep-on-target mode,
 * while the rigidbody moves fast enough, it instead uses a fixed 45 degree pitch and eases the yaw
 * toward an angle taken from the ball's flat velocity. In both cases the camera is pulled in front
 * of any layerMask collider between it and the target.
 */
using UnityEngine;


public class CameraControls : MonoBehaviour {
	public Transform Target;
	public Rigidbody PhysicTarget;
	public enum ControlType {Mouse, IPhone};

	/// <summary>
	/// Compared with PhysicTarget's velocity magnitude: the automatic view runs only above this
	/// speed, even when keep-on-target mode is set.
	/// </summary>
	public float MinSpeedForKeepOnBall = 5.0f;
	
	/// <summary>
	/// Fraction per second used with Mathf.LerpAngle, so the camera yaw eases toward the ball's
	/// heading instead of snapping to it.
	/// </summary>
	public float SpeedForKeepingOnBall = 0.5f;
	
	public Vector3 HeightOffset;
	
	public ControlType Control = ControlType.Mouse;
	
	//Aqui va el offset.
	public float Distance = 10.0f;
	
	//Distancia máxima de la cámara
	public float DistanceMax = 30.0f;

	public float DistanceMin = 5.0f;

	//Lo mismo pero manteniendo a la bola.
	public float DistanceForKeep = 20.0f;

	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	
	public float ZoomSpeed = 300.0f;

	public float yMinLimit = -20.0f;
	public float yMaxLimit = 80.0f;

	/// <summary>
	/// Euler angles in degrees: mX is the yaw, clamped to ±360, and mY is the pitch, clamped to
	/// yMinLimit..yMaxLimit.
	/// </summary>
	private float mX = 0.0f;
	private float mY = 0.0f;
	/// <summary>
	/// mTargetDistance is the orbit radius wanted this frame. mRealDistance is the radius left
	/// after an obstacle pulls the camera in.
	/// </summary>
	private float mTargetDistance = 0.0f;
	private float mRealDistance = 0.0f;
	
	//Que tenga inercia cuando el mouse paraba
	public float MinSpeedForInertia; //Mínimo mouse Speed para que haya inercia
	public float MaxSpeedForInertia; //Cap superior a la inercia
	public float ForceToStopInertia; //Speed de stopeo
	private Vector2 mInertiaForce; //Con esto se mueve el mouse sin usario

	private GameManager mGameManager;

	private Vector3 mTargetLastPosition;
	private Vector3 mTargetSpeed; //Con esto vamos a estimar a dónde va
	
	private bool mKeepOnTarget; //Que mire al target
	private bool mWasKeeping; //Si estaba manteniendo mira entonces no hacer lo del begin
	
	public float InitialHeight = 2.396643f;
	public float FollowHeight = 2.396643f;
	
	/// <summary>
	/// While true, vertical mouse movement is ignored and the pitch stays fixed.
	/// </summary>
	private bool mLockedInY;
	
	private enum ECameraStates {Idle, Moving, Zooming, Aiming}
	
	public LayerMask layerMask;
	
	private bool mShouldRepositionCamera = false;

	private bool mFirstUpdate; //Primera update de la cámra, para inicializar shouldReposition
	
	private ECameraStates mCameraState = ECameraStates.Idle;
	
	private bool mMakeInertia = false;
	
	private float mBaseCameraDistance = 0.0f;
	
	private MonoBehaviour mPlayerStandByState;
	
	void LateUpdate () 
	{
		if (!mGameManager)
		{
			GameObject manager = GameObject.FindWithTag("GameManager");
			mGameManager = manager.GetComponent(typeof(GameManager)) as GameManager;
			if (!mGameManager)
			{
				Debug.LogError("Could not retrieve GameManager");
			}
		}
		
		
		if (!mPlayerStandByState)
		{
			GameObject player = GameObject.FindWithTag("Player");
			mPlayerStandByState = player.GetComponent("Standby") as MonoBehaviour;
			if (!mPlayerStandByState)
			{
				Debug.LogError("Could not get player StateManager instance!");
			}
		}
		
		// Copies the Logic Ball's yaw, so the camera sits on the side opposite that ball's forward
		// direction.
		if (mShouldRepositionCamera)
		{
			Transform logicBallT = (GameObject.FindWithTag("Logic Ball")).transform;
			mX = logicBallT.eulerAngles.y;
			mShouldRepositionCamera = false;
		}
		
		
		mTargetSpeed = Target.position - mTargetLastPosition;
		mTargetLastPosition = Target.position;
		
		// mTargetDistance is read before the +/- keys below change Distance, so a new Distance
		// takes effect on the next frame.
		if (mKeepOnTarget)
		{
			mTargetDistance = DistanceForKeep;
		}
		else
		{
			mTargetDistance = Distance;
		}
		
		//Cambiar las distancias con las teclas "+" y "-", como para 
		//testeo.
		if( Input.GetKeyDown(KeyCode.KeypadPlus) || Input.GetKeyDown(KeyCode.Plus))
		{
			// Shift steps by 2 and a plain key steps by 10. For example, Distance 28 plus 10 gives
			// 38, which the clamp below cuts to 30 with the default limits.
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			{
				Distance += 2;
				
				
			}
			else{
				Distance += 10;

			}			
		}
		
		if( Input.GetKeyDown(KeyCode.KeypadMinus) || Input.GetKeyDown(KeyCode.Minus))
		{
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
			{
				Distance -= 2;
				
			}
			else{
				Distance -= 10;
			}			
		}
		Distance = Mathf.Clamp(Distance, DistanceMin, DistanceMax);
		
		// While input is paused the camera neither orbits nor moves, but the distance keys still
		// apply.
		if (mGameManager.GetInputPause())
		{
			return;
		}
		
		
		switch (Control)
		{
			case ControlType.Mouse:
				MouseUpdateOrbit();
				break;
			case ControlType.IPhone:
				IPhoneUpdateOrbit();
				break;
		}
		
		UpdatePosition();
		//Update del rectángulo de la bola
		if (mGameManager)
		{
			mGameManager.UpdateBallRect();
		}
		else
		{
			Debug.LogError("Error. GameManager is null");
		}
	}
	
	public void SetBallRect(Rect r)
	{
		
	}
	
	public void RepositionCamera()
	{
		mFirstUpdate = false;
		mShouldRepositionCamera = true;
	}

	/// <summary>
	/// Begin or End is chosen from mWasKeeping, which only UpdatePosition updates, and not from the
	/// flag that was just flipped.
	/// </summary>
	public void ToggleMode()
	{
		mKeepOnTarget = !mKeepOnTarget;
		if (!mWasKeeping)
		{
			BeginKeepOnTarget();
		}
		else
		{
			EndKeepOnTarget();
		}
	}
	
	public void SetModeKeepOn()
	{
		mKeepOnTarget = true;
		if (!mWasKeeping)
		{
			BeginKeepOnTarget();
		}
	}
	
	public void SetModeFollow()
	{
		mKeepOnTarget = false;
		if (mWasKeeping)
		{
			EndKeepOnTarget();
		}
	}
	
	public void SetFollowInY(bool follow)
	{
		mLockedInY = follow;
		if (mFirstUpdate)
		{
			FollowHeight = InitialHeight;
		}
		else
		{
			// Stores the current vertical gap between target and camera.
			FollowHeight = Mathf.Abs(Target.transform.position.y - transform.position.y);
		}
	}
	
	public bool GetFollowInY()
	{
		return mLockedInY;
	}
	
	public void PerformCameraInertia()
	{
		if (!mMakeInertia)
		{
			return;
		}
		
		// Each frame of inertia adds the stored force to the angle, then shrinks it toward zero by
		// ForceToStopInertia times the frame time. With a force of 3 and a step of 1.2, the yaw
		// turns 3, then 1.8, then stops because 0.6 is below 1.2, for 4.8 degrees in total.
		mInertiaForce.x = Mathf.Clamp(mInertiaForce.x, -MaxSpeedForInertia, MaxSpeedForInertia);
		mInertiaForce.y = Mathf.Clamp(mInertiaForce.y, -MaxSpeedForInertia, MaxSpeedForInertia);
		
		float stopForce = ForceToStopInertia * Time.smoothDeltaTime;

		if ( Mathf.Abs(mInertiaForce.x) > stopForce)
		{
			float sign = (mInertiaForce.x > 0.0f) ? 1 : -1;
			mX += mInertiaForce.x;
			mInertiaForce.x -= stopForce * sign;
			mX = ClampAngle(mX, -360, 360);
		}

		if (Mathf.Abs(mInertiaForce.y) > stopForce)
		{
			float sign = (mInertiaForce.y > 0.0f) ? 1 : -1;
			mY += mInertiaForce.y;
			mInertiaForce.y -= stopForce * sign;
			mY = ClampAngle(mY, yMinLimit, yMaxLimit);
		}
	}
	
	void MouseUpdateOrbit()
	{
		int Botao = 1; //0 izquierda 1 derecha
		if (Input.GetMouseButton(Botao))
		{
			float diffX = Input.GetAxis("Mouse X") * xSpeed * mGameManager.Sensibility;
			// Averaging with the previous value keeps a smoothed drag speed, so the inertia
			// reflects the last few frames rather than a single one.
			mInertiaForce.x = (mInertiaForce.x + diffX) / 2.0f;
			mX += diffX;
			mX = ClampAngle(mX, -360, 360);
			
			if (!mLockedInY)
			{
				float diffY = -Input.GetAxis("Mouse Y") * ySpeed * mGameManager.Sensibility; 
				mInertiaForce.y = (mInertiaForce.y + diffY) / 2.0f;
				mY += diffY;
				mY = ClampAngle(mY, yMinLimit, yMaxLimit);
			}
			else
			{
				mInertiaForce.y = 0;
			}
			
			// A drag slower than MinSpeedForInertia leaves no inertia, so small drags stop dead.
			mInertiaForce.x = (Mathf.Abs(mInertiaForce.x) > MinSpeedForInertia) ? mInertiaForce.x : 0.0f;
			mInertiaForce.y = (Mathf.Abs(mInertiaForce.y) > MinSpeedForInertia) ? mInertiaForce.y : 0.0f;
		}
		
		// Inertia moves the camera only once the button is released.
		mMakeInertia = !Input.GetMouseButton(Botao);
		PerformCameraInertia();
	}

	/// <summary>
	/// Uses the same mouse-axis path as the Mouse control type.
	/// </summary>
	void IPhoneUpdateOrbit()
	{
		MouseUpdateOrbit();
	}
	
	void UpdatePosition()
	{
		if (mKeepOnTarget)
		{
			// The keep-on mode falls back to the user orbit whenever the ball slows down. The
			// mWasKeeping guard makes Begin and End run once per transition rather than on every
			// frame.
			if (PhysicTarget.velocity.magnitude > MinSpeedForKeepOnBall)
			{
				if (!mWasKeeping)
				{
					BeginKeepOnTarget();
					mWasKeeping = true;
				}
				KeepOnTarget();
				
			}
			else
			{
				if (mWasKeeping)
				{
					EndKeepOnTarget();
					mWasKeeping = false;
				}
				UserCamera();
			}
		}
		else
		{
			UserCamera();
		}
	}
	
	void UserCamera()
	{
		Vector3 worldTarget = Target.position + HeightOffset;
		Quaternion rotation = Quaternion.Euler(mY, mX, 0);
		Vector3 position = new Vector3(0.0f, 0.0f, -mTargetDistance);
		position = worldTarget + rotation*position;

		RaycastHit hit = new RaycastHit();
		
		// A linecast runs from the look-at point to the desired spot. If it hits something, the
		// camera is placed half a unit off the hit surface along its normal.
		if (Physics.Linecast((Target.position + HeightOffset), position, out hit, layerMask.value))
		{
			position = hit.point + (hit.normal*(0.5f));
		}
		
		transform.position = position;
		
		mRealDistance = (((Target.position + HeightOffset) - position).magnitude);
		// HeightOffset is scaled by how far in the camera was pulled. At a target distance of 10
		// and a real distance of 5, the camera aims at Target plus half of HeightOffset.
		transform.LookAt(Target.position + HeightOffset * (mRealDistance/mTargetDistance));

		
	}
	
	void KeepOnTarget()
	{
		Vector3 velNorm = PhysicTarget.velocity;
		velNorm.Normalize();
		
		Vector3 flatSpeedNorm = PhysicTarget.velocity;
		flatSpeedNorm.y = 0;
		flatSpeedNorm.Normalize();
		
		//vamos a ver los componentes, la y no se tiene en cuenta
		float angle = MathUtils.AngleBetweenVectors(Vector3.forward, flatSpeedNorm);
		
		float yAngle = transform.eulerAngles.y;
		// LerpAngle takes the shortest way around, so going from 350 to 10 degrees turns through 0
		// rather than back through 180.
		yAngle = Mathf.LerpAngle(yAngle, angle, SpeedForKeepingOnBall * Time.deltaTime);
		
		Vector3 worldTarget = Target.position + HeightOffset;
		Quaternion rotation = Quaternion.Euler(45, yAngle, 0);
		Vector3 position = new Vector3(0.0f, 0.0f, -mTargetDistance);
		position = worldTarget + rotation*position;
		
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Linecast((Target.position + HeightOffset), position, out hit, layerMask.value))
		{
			position = hit.point + (hit.normal*(0.5f));
		}	
		
		transform.position = position;
		transform.LookAt(Target.position);
	}
	
	//Se supone que esto se llama sólo una vez
	void BeginKeepOnTarget()
	{
		mTargetDistance = DistanceForKeep;
	}
	
	//Se supone que esto se llama sólo una vez
	void EndKeepOnTarget()
	{
		// Copies the automatic view's current angles into the orbit angles, so manual control
		// resumes from where the camera already is.
		mX = transform.eulerAngles.y;
		mY = transform.eulerAngles.x;
		mTargetDistance = Distance;
	}
	
	/// <summary>
	/// Wraps the angle once by 360 and then clamps it. For example, 370 becomes 10, and a pitch of
	/// 95 clamps to yMaxLimit.
	/// </summary>
	static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360) angle += 360;
		if (angle > 360) angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	/********
	 * Custom Animation functions
	 */
	void CancelShooting()
	{
		// SendMessage calls CancelShooting on every MonoBehaviour on the Standby component's
		// GameObject.
		mPlayerStandByState.SendMessage("CancelShooting");
	}
	
	/*......
	 END CUSTOM ANIM
	 */
	
	
	void OnRestartLevel()
	{
		// The mode flags and inertia are cleared, while the orbit angles and Distance are kept.
		Debug.Log("Restart level CameraControls " + name);
		mWasKeeping = false;
		mKeepOnTarget = false;
		mInertiaForce = Vector2.zero;
	}
}
