using UnityEngine;

//Ball of golf
public class GolfBall : MonoBehaviour {
	/// <summary>
	/// Layers 9 and 11 are the ones the floor ray treats as walkable ground.
	/// </summary>
	public LayerMask LayerForFloor = 1 << 9 |  //Reward3 
									 1 << 11;  //Rong

	public LayerMask LayerForReset = 1 << 14; //Resettable

	/// <summary>
	/// -1 means every layer, so the water and shadow rays hit anything below.
	/// </summary>
	public LayerMask LayerForWater = -1;

	public LayerMask LayerForShadow = -1;
	
	public bool WaterTerrainShouldReset = true;

  	public float MinSpeed = 0.1f;
	public float DegreesToBeRamp = 15f;

  	public float RampDrag;
	public float RampAngularDrag;

 	public float AirDrag;
	public float AirAngularDrag;
	
	public float FloorDrag = 0.5f;
	public float FloorAngularDrag = 5f;

	public ForceMode HowApplyAcceleration = ForceMode.Acceleration;

  	public float AccelerationInRamp = 20.0f;
  	public float AccelerationInAir = 35.0f;

	public float GravityAcceleration = -10;

	public int MaximumFramesUnderMinSpeed = 25;
	public int MaximumFramesUnderLimitSpeedToManualBreak = 40;
	
	public float MinSpeedForParticles = 5f;
	public float MaxSpeedForStopParticles = 1f;

	public float LimitSpeedToManualBreak = 2f;
	public float ManualBreakPerFramePercentage = 10f;
	public float MinimumBreakPerFrame = 0.05f;

	public float MaxTimeForReset = 3f;
	
	public AudioClip SoundRollingOverFloor;
  	public AudioClip SoundFlyingInTheAir;
	public AudioClip SoundForWater;
	
	/// <summary>
	/// While above zero, FixedUpdate logs the speed and counts down; SetFireDirection sets it to
	/// zero.
	/// </summary>
	private int mFramesToCheckForce = 5;
	
	private Vector3 mFireDirection;
	private bool mIsOnFloor = false; //Para debuguear que esta sobre un suelo bueno
	private bool mIsOnRamp = false;	//Esta sobre una rampa (en esta no hay stop por tiempo)
	private bool mIsOnWater = false;
	private bool mIsOnResetTerrain = false;
	
	private Vector3 mPositionEnter; //Posicion al entrar a un terreno Reset
	
	private GameObject mPhysicalBall;
	private Vector3 mSpeed;
	private float mVel;

  	private Vector3 mLastValidPosition;
	private bool mHaveToRepos = false;
	private int mFramesUnderLimitSpeed = 0;
	private int mFramesStoped = 0;
	
	private float mTimeInResetTerrain = 0.0f;
	
	private Vector3 mForceToImpulseBall = Vector3.zero; //Force to be applied searching for an funny gameplay
	private Vector3 mTorqueToRotateBall = Vector3.zero;
	
	private bool mIsVisible;
	private bool mIsKinematicButInGame;
	
	private Transform mShadowPlane;
	
	private GameManager mManager;
	
	private int mShowTipCount;
	
	void Start()
	{
		// The physical ball and the shadow are children of this object.
		mPhysicalBall = GameObject.FindWithTag("BolaGolf");
		mShadowPlane = transform.Find("Shadow");
		mLastValidPosition = mPhysicalBall.transform.position;
	}
	
	public void OnRestartLevel()
	{
		Debug.Log("Restart level Golfball");
		SetVisible(true);
		SetControledBall(false);
		
		mLastValidPosition = mPhysicalBall.transform.position;
		
		ResetParticles();
		
	}
	
	void LateUpdate()
	{
		if (!mManager)
		{
			GameObject gameManager = GameObject.FindWithTag("GameManager");
			if (gameManager)
			{
				mManager = gameManager.GetComponent(typeof(GameManager)) as GameManager;
			}
		}
		
		if (mIsVisible)
		{
			//Comprobamos si hay terreno.
			bool groundIsNoWater = false;
			RaycastHit groundHit = new RaycastHit();
			if (Physics.Raycast(mPhysicalBall.transform.position, new Vector3(0,-1,0), out groundHit, Mathf.Infinity, LayerForShadow))
			{
				PhysicMaterial material = groundHit.collider.material;
				if (material.name.ToLower().IndexOf("agua") != 0)
				{
	        		groundIsNoWater = true;
				}
	    	}
			
			
			if (groundIsNoWater)
			{
				//Poner la sombra.
				mShadowPlane.renderer.enabled = true;//Para que no se haga wireFrame
				mShadowPlane.transform.position = (groundHit.point) + Vector3.up * 0.15f;
			
			}else{
				mShadowPlane.renderer.enabled = false;
				mShadowPlane.transform.position = Vector3.zero;
			}
		}//if IsVisible
		
		if (mShowTipCount > 0 && mManager.ShowTips)
		{
			mShowTipCount--;
			if (mShowTipCount == 0)
			{
				GameObject levelScript = GameObject.Find("LevelScripts");
				LevelStates levelState = levelScript.GetComponent(typeof(LevelStates)) as LevelStates;
				levelState.ChangeState(LevelStates.ELevelState.FallOutside);
			}
		}
	}
	
	void FixedUpdate()
	{
		mForceToImpulseBall = Vector3.zero;
		mTorqueToRotateBall = Vector3.zero;
		
		// After a teleport back to the last valid spot, one physics step is skipped so no forces
		// act on the stale position.
		if (mHaveToRepos)
		{
			mHaveToRepos = false;
			return;
		}
		
		// A kinematic ball is not simulated; it is treated as resting on floor so the air sound
		// and air forces stay off.
		if (mPhysicalBall.rigidbody.isKinematic)
		{
			if (mIsKinematicButInGame)
			{
				mIsOnFloor = true;
				return;
			}
			else
			{
				if (audio.isPlaying)
				{
					audio.Stop();
				}

				
				mIsOnFloor = true;
				return;
			}
		}
		
		UpdateLogicBallOrientation();
		// Kept before the ground check so the splash plays only on the step the ball first reaches
		// water.
		bool wasOnWater = mIsOnWater;
		ApplyForcesToMakeGameFunny();
		
		//Si acabamos de entrar en el agua, sonido de splash
		if (!wasOnWater && mIsOnWater)
		{
			OnWaterEnter();
		}
		
		// Reset terrain or water only sends the ball back after it stays there longer than
		// MaxTimeForReset seconds.
		if (mIsOnResetTerrain && mTimeInResetTerrain > MaxTimeForReset)
		{
			OnFallingOutsideCircuit();
			return;		
		}
		
		if (mIsOnFloor || mIsOnRamp )
		{
			// The rolling clip is restarted only when another clip is set or it stopped, so it is
			// not restarted every step.
			if (audio.clip != SoundRollingOverFloor || !audio.isPlaying)
			{
				if (audio.isPlaying)
				{
					Debug.Log("Stopping ball FX");
					audio.Stop();
				}
				
				if (SoundRollingOverFloor)
				{
					Debug.Log("Playing FX: "+SoundRollingOverFloor.name);
					audio.clip = SoundRollingOverFloor;
					audio.loop = true;
					audio.Play();
				}
			}
			else
			{
				Debug.Log("Not enter due to Playing FX: "+audio.clip.name);
			}
		}
		else
		{
			if (audio.clip != SoundFlyingInTheAir || (audio.clip == SoundFlyingInTheAir && !audio.isPlaying))
			{
				if (audio.isPlaying)
				{
					Debug.Log("Stopping ball FX");
					audio.Stop();
				}
				
				if (SoundFlyingInTheAir)
				{
					Debug.Log("Playing FX: "+SoundFlyingInTheAir.name);
					audio.clip = SoundFlyingInTheAir;
					audio.loop = true;
					audio.Play();
				}
			}
		}
		
		mSpeed = mPhysicalBall.rigidbody.velocity;
		// Squared speed: every threshold compared with mVel below is in squared units, e.g.
		// LimitSpeedToManualBreak 2 is about 1.41 units/s.
		mVel = mSpeed.sqrMagnitude;

		if (mFramesToCheckForce > 0)
		{
			Debug.Log("Speed: "+ mSpeed.magnitude);
			mFramesToCheckForce--;
		}
		
		//Si la velocidad es muy muy lenta (<2), ir bajando la velocidad
		//hasta que se pare.
		if (mVel < LimitSpeedToManualBreak)
		{
			mFramesUnderLimitSpeed++;
			// Braking starts only after the ball has stayed slow for more than
			// MaximumFramesUnderLimitSpeedToManualBreak steps.
			if(mFramesUnderLimitSpeed > MaximumFramesUnderLimitSpeedToManualBreak)
			{
				Vector3 normSpeed = Vector3.Normalize(mSpeed);
				
				// Removes a tenth of mVel per step with the default 10, but never less than
				// MinimumBreakPerFrame; e.g. mVel 1 gives 0.1, mVel 0.2 gives 0.05.
				float valToSubstract = mVel/ManualBreakPerFramePercentage;
				valToSubstract = (valToSubstract < MinimumBreakPerFrame) ? MinimumBreakPerFrame : valToSubstract;
				
				mPhysicalBall.rigidbody.velocity = mPhysicalBall.rigidbody.velocity - normSpeed * valToSubstract;
			}
		}
		else
		{
			mFramesUnderLimitSpeed = 0;
		}
		
		//Si pasan X frames y la velocidad es menor que un límite, que la bola se
		//de por parada.
		if (mVel < MinSpeed && mIsOnFloor)
		{//Y LAS PARTICULAS QUE SE VAYAN
			mFramesStoped++;
			if (mFramesStoped > MaximumFramesUnderMinSpeed)
			{
				StopSimulation(true);
			}
		}
		else
		{
			mFramesStoped = 0;
		}
		
		//Actualizar partículas con la velocidad.
		if (mPhysicalBall.particleEmitter)
		{
			// Separate on and off thresholds give hysteresis, so emission does not flicker near
			// one speed.
			if (!mPhysicalBall.particleEmitter.emit && mVel > MinSpeedForParticles)
			{
				mPhysicalBall.particleEmitter.emit = true;
			}

			if (mPhysicalBall.particleEmitter.emit && mVel < MaxSpeedForStopParticles)
			{
				mPhysicalBall.particleEmitter.emit = false;
			}
		}
		
		//Aqui es donde se aplica toda la aceleración, incluida la gravedad
		//En este punto, se aplican los parches que la bola pueda sufrir
		//para crear una experiencia divertida. (Teniendo en cuenta que es un
		//mándalo en un universo de esferas)	
		mPhysicalBall.rigidbody.AddForce(mForceToImpulseBall, HowApplyAcceleration); //Se aplica en el centro
		mPhysicalBall.rigidbody.AddTorque(mTorqueToRotateBall, HowApplyAcceleration); //aplica giro
	}

	/// <summary>
	/// Picks floor, ramp, water, reset or air from downward rays, sets drag to match and adds the
	/// extra forces for that case.
	/// </summary>
	private void ApplyForcesToMakeGameFunny()
	{
		bool islandHit = false;
		RaycastHit hit = new RaycastHit();
		
		//Tenemos que ver si el suelo es rampa o recto
		if (Physics.Raycast(mPhysicalBall.transform.position, new Vector3(0,-1,0), out hit, 1, LayerForFloor))
		{
			Vector3 floorDetection = new Vector3(0, 1.5f, 0);
			
			// Only the direction matters to Vector3.Angle, so the 1.5 length has no effect; a
			// normal tilted past DegreesToBeRamp counts as ramp.
			if (Vector3.Angle(floorDetection, hit.normal) < DegreesToBeRamp)
			{
				mPhysicalBall.rigidbody.drag = FloorDrag;
				mPhysicalBall.rigidbody.angularDrag = FloorAngularDrag;
				mIsOnRamp = false;
			}
			else 
			{
				mPhysicalBall.rigidbody.drag = RampDrag;
				mPhysicalBall.rigidbody.angularDrag = RampAngularDrag;
				mIsOnRamp = true;
			
				//Force that makes theball goes down
				Vector3 directionRamp = GetAntiNormalDirection(hit.normal);
				
				Debug.DrawRay(mPhysicalBall.transform.position, hit.normal * 10, Color.green);
				Debug.DrawRay(mPhysicalBall.transform.position, directionRamp * 10, Color.blue);
				
				//Force.Acceleration es la masa por defecto por gravedad
				mForceToImpulseBall += directionRamp * AccelerationInRamp * Time.fixedDeltaTime;
				mTorqueToRotateBall += Vector3.Cross(directionRamp, new Vector3(0, 1, 0)) *
								AccelerationInRamp * Time.fixedDeltaTime;
				
			}
			
			mIsOnFloor = true;
			mIsOnWater = false;
		}
		else
		{
			if (Physics.Raycast(mPhysicalBall.transform.position, new Vector3(0,-1,0), out hit, 2, LayerForWater))
			{
				//Comprobamos si el suelo es agua
				if (hit.collider.material)
				{
					// The material name must start with "agua"; any other material on these layers
					// also sends the ball back.
					if (hit.collider.material.name.ToLower().IndexOf("agua") == 0)
					{
						mIsOnWater = true;
						if (WaterTerrainShouldReset)
						{
							islandHit = true;
						}
	
					}
					else
					{
						//Si no es agua, entonces es suelo raro
						islandHit = true;
					}
				}
			}
			else
			{
				//Comprobamos si el suelo es reset
				if (Physics.Raycast(mPhysicalBall.transform.position, new Vector3(0,-1,0), out hit, 2, LayerForReset))
				{
					islandHit = true;
				}
				else
				{
					//Ni suelo agua, ni suelo rampa. Aire
					mPhysicalBall.rigidbody.drag = AirDrag;
					mPhysicalBall.rigidbody.angularDrag = AirAngularDrag;
					mIsOnFloor = false;
					mIsOnRamp = false;
					mIsOnWater = false;
					
					//Force.Acceleration es la masa por defecto por gravedad
					Vector3 forwardDir = Vector3.Normalize(mPhysicalBall.rigidbody.velocity);
					// The y part is forced downward so the air spin axis never tilts up.
					forwardDir.y = -Mathf.Abs(forwardDir.y);
					Vector3 gravity = new Vector3(0,-1,0);
					
					Vector3 gravityForce = gravity * AccelerationInAir * Time.fixedDeltaTime;
					mForceToImpulseBall += gravityForce;
					
					mTorqueToRotateBall += Vector3.Cross(forwardDir, new Vector3(0, -1, 0)) *
										AccelerationInRamp;
				}
				
			}
		}
		
		if (islandHit)
		{
			// Time in reset terrain adds up across steps and is cleared only once the ball leaves
			// it.
			mTimeInResetTerrain += Time.deltaTime;
			mIsOnResetTerrain = true;
			mIsOnFloor = false;
			mIsOnRamp = false;
			return;
		}
		else
		{
			//Si no hemos golpeado isla, aplicar una gravedad fantástica.
			//Si no estamos sobre el suelo entonces estamos en el aire.
			if (!mIsOnFloor)
			{
				Vector3 gravity = new Vector3(0, GravityAcceleration, 0);
				Vector3 gravityForce = gravity * Time.fixedDeltaTime;
				mForceToImpulseBall += gravityForce;
				
			}
		}

		// Reached only when no reset ground was hit, so leaving it clears the timer.
		if (mIsOnResetTerrain)
		{
			mTimeInResetTerrain = 0.0f;
			mIsOnResetTerrain = false;
		}
	}
				
	
	/// <summary>
	/// Freezes the ball, restarts it at the last stop position and shows the fall-outside state two
	/// LateUpdates later.
	/// </summary>
	public void OnFallingOutsideCircuit()
	{
		ResetParticles();
		
		//Parar la bola.
		mPhysicalBall.rigidbody.isKinematic = true;
		GameObject levelScript = GameObject.Find("LevelScripts");
		RestartLevel restartScript = levelScript.GetComponent(typeof(RestartLevel)) as RestartLevel;
		
		//Ligeramente más arriba, porque al hacer esto la colisión no está terminada de teletransportar,
		//entramos en bucle y petamos
		restartScript.RestartAtPosition(mLastValidPosition + new Vector3(0, 0.1f, 0), false);
		
		// Makes the next FixedUpdate skip everything, so the teleport is not undone by forces from
		// the old spot.
		mHaveToRepos = true;
		mShowTipCount = 2;
	}
	
	/// <summary>
	/// Turns the surface normal 90 degrees about the horizontal axis across the slope, giving a
	/// direction along the slope.
	/// </summary>
	public Vector3 GetAntiNormalDirection(Vector3 normal)
	{
		Vector3 perpendicularFloor = new Vector3(0, 1, 0);
		Vector3 right = Vector3.Cross(perpendicularFloor, normal); //producto vectorial
		
		return Quaternion.AngleAxis(90, right) * normal;
	}
	
	/*****
	 * Métodos públicos
	 */
	public void BeginSimulation(Vector3 dir)
	{
		mPhysicalBall.rigidbody.isKinematic = false;
		SetFireDirection(dir);
		
		GameObject managerGameObject = GameObject.FindWithTag("GameManager");
		GameManager manager = managerGameObject.GetComponent(typeof(GameManager)) as GameManager;
		manager.OnBeginShot();
	}

	public void StopSimulation(bool addShot, bool updateOrientation, bool beginLevel)
	{
		ResetParticles();
		
		//Reset vars used in stop eval.
		mFramesStoped = 0;
		mFramesUnderLimitSpeed = 0;
		
		// Cleared so the next shot starts with no reset time from before.
		mTimeInResetTerrain = 0.0f;
		
		//Guardamos la posición por si caemos fuera, poder resetear en un sitio válido.
		mLastValidPosition = mPhysicalBall.transform.position;
		
		bool wasLastShot = false;
		GameObject managerGameObject = GameObject.FindWithTag("GameManager");
		GameManager manager = managerGameObject.GetComponent(typeof(GameManager)) as GameManager;

		manager.SetSimulationState(false);
		
		//No se añade el golpe una vez marcado el objetivo
		if (addShot)
		{
			// When the shot is not counted, wasLastShot stays false and the ball is always frozen
			// and the player moved.
			wasLastShot = manager.OnEndShot();
		}
		

		
		if (!wasLastShot)
		{
			Debug.Log("[StopSimulation]"+mPhysicalBall.transform.position);
			//La paramos
			if (!mPhysicalBall.rigidbody.isKinematic)
			{
				//Para que no de botes raros, que sea kinematic hasta la próxima
				mPhysicalBall.rigidbody.velocity = Vector3.zero;			
				mPhysicalBall.rigidbody.isKinematic = true;
			}
		
			//Actualizar la orientación lógica para controlar el golpe	
			if (updateOrientation){
				UpdateLogicBallOrientation();	
			}
		
			//Cambiar la posición del Player para que quede en la posición de la bola
			GameObject playerGo = GameObject.FindWithTag("Player");
			if (playerGo)
			{
				Player player = playerGo.GetComponent(typeof(Player)) as Player;
				player.RepositionNearBall();
			
				//Como sea que ya se ha terminado, mover la cámara
				if (manager.AutomaticCameraOrientation || beginLevel)
				{
					CameraControls camera =  Camera.main.GetComponent(typeof(CameraControls)) as CameraControls;
					camera.RepositionCamera();
				}
			
			}
	
		}
		else
		{
			//ganado, no moverse
			Debug.Log("[StopSimulation] Last shot: "+mPhysicalBall.transform.position);
			// Cancels a pending fall-outside state that would otherwise show after the level is
			// won.
			mShowTipCount = 0;	//Por si el último tiro ha sido un fall outside
		}
	}
	
	/**
	 * Método para que no tenga que pasar el parámetro updateOrientation,
	 * ya que es el caso estandar.
	 */
	public void StopSimulation(bool addShot)
	{
		StopSimulation(addShot, true, false);
	}
	
	//Para usar en métodos con animaciones
	public void SetControledBall(bool isControled)
	{
		// The "DontGoThroughObjects" behaviour is turned off while an animation drives the ball.
		Behaviour behaviour = mPhysicalBall.GetComponent("DontGoThroughObjects") as Behaviour;
		behaviour.enabled = !isControled;
		mIsKinematicButInGame = isControled;
		
		mPhysicalBall.rigidbody.isKinematic = isControled;
	
	}
	
	public bool IsBeingControledBall()
	{
		return mIsKinematicButInGame;
	}
	
	public void SetVisible(bool visible)
	{
		mIsVisible = visible;
		mPhysicalBall.renderer.enabled = visible;
		mShadowPlane.renderer.enabled = visible;
		mPhysicalBall.particleEmitter.emit = visible;
	}
	
	public bool IsVisible()
	{
		return mPhysicalBall.renderer.enabled;
	}
	
	private void SetFireDirection(Vector3 dir)
	{
		mPhysicalBall.rigidbody.AddForce(dir);
		
		// Ends the speed logging at once.
		mFramesToCheckForce = 0;
		
		mFireDirection = dir;
		mFireDirection.Normalize();
	}

	///
	///	Pone la orientación de la bola lógica hacia el hoyo (Sólo Y).
	/// Necesario para hacer los disparos.
	///
	private void UpdateLogicBallOrientation()
	{
		GameObject logicBall = GameObject.FindWithTag("Logic Ball");
		GameObject flag = GameObject.Find("G_Hole");
		
		
		if (flag)
		{
			Vector3 directionToFlag = flag.transform.position - logicBall.transform.position;
			Vector3 rotation = logicBall.transform.forward;
			//Quitamos la componente y, tiene que compensar en el eje X y Z.
			directionToFlag.y = rotation.y = 0.0f;
			
			directionToFlag.Normalize();
			rotation.Normalize();
		
			float angle = MathUtils.AngleBetweenVectors(rotation, directionToFlag);
		
			logicBall.transform.Rotate(Vector3.up, angle);
		}
		
	}

	private void OnWaterEnter()
	{
		if (SoundForWater)
			audio.PlayOneShot(SoundForWater);
	}

	private void ResetParticles()
	{
		mPhysicalBall.particleEmitter.emit = false;
		mPhysicalBall.particleEmitter.ClearParticles();
	}
	void OnDrawGizmos(){
	}
   
}
