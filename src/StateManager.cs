using UnityEngine;

/// <summary>
/// This script is for controlling the state of a 'player' or AI
/// </summary>
public class StateManager : MonoBehaviour
{
	public enum EPlayerStates
	{
		Standby = 0,
		Shooting = 1,
		Winning = 2,
		Losing = 3,
		None = 4
	};
	EPlayerStates 			mCurrentState; 	// Reference to our mCurrent PlayerState
	string[]				mStateNames; 	// List of Names for easy recognition of the mCurrent state
	Behaviour[]				mStateComponents; // List of MonoBehaviours for easy access
	void Awake()
	{
		Debug.Log("StateManager [Start]");

		//! Here we need to define states names in the order they are defined in EPlayerStates
		mStateNames = new string[System.Enum.GetValues(typeof(EPlayerStates)).Length]; // Allocating space for Names
		mStateNames[(int)EPlayerStates.Standby] = "Standby";					  // Setting names...
		mStateNames[(int)EPlayerStates.Shooting] = "Shooting";
		mStateNames[(int)EPlayerStates.Winning] = "Winning";
		// This name string differs from the enum member; it is only used in log output.
		mStateNames[(int)EPlayerStates.Losing] = "Loosing";
		mStateNames[(int)EPlayerStates.None] = "None";

		//!! HERE LOOK, we need to fill this array with our states components, so we can manage them easily
		mStateComponents = new Behaviour[System.Enum.GetValues(typeof(EPlayerStates)).Length];

		mStateComponents[(int)EPlayerStates.Standby] = GetComponent(typeof(Standby)) as Behaviour;
		mStateComponents[(int)EPlayerStates.Shooting] = GetComponent(typeof(Shooting)) as Behaviour;
		mStateComponents[(int)EPlayerStates.Winning] = GetComponent(typeof(Winning)) as Behaviour;
		mStateComponents[(int)EPlayerStates.Losing] = GetComponent(typeof(Losing)) as Behaviour;

		//!! HERE ALSO
		for (int i = 0; i < (int)EPlayerStates.None; ++i)
		{
			if (mStateComponents[i] == null)
			{
				//If we can't find one of the components, give a warning!
				Debug.Log("State " + mStateNames[i] + " not found");
				continue;
			}
			
			//!! We send the start message to all of the states, so
			//!! they search whatever references they need. All of 
			//!! them have a Start() function, and we might use this
			//!! to search for references, so we don't need to do it
			//!! every frame

			mStateComponents[i].SendMessage("Start");

			//!! Once initialized, we disable all states to set the
			//!! desired one on the next part.
			mStateComponents[i].enabled = false;
		}

		//!! We start the state as none, so the ChangeState can transition between any state
		mCurrentState = EPlayerStates.None;

		//!! Set the default state... In this case it is "Standby"
		ChangeState(EPlayerStates.Standby);
	}
	
	/// <summary>
	/// Override point for subclasses to veto transitions; the base always allows them.
	/// </summary>
	public virtual bool CanIChange(EPlayerStates newState)
	{
		return true;
	}

	public void ChangeState(EPlayerStates newState)
	{
		if (mStateComponents == null)
		{
			Debug.LogWarning("mStateComponents is NULL!!!!");
			return;
		}


		//wrap into CanIChange(newState) technique
		if (CanIChange(newState))
		{

			//Check not to choke the Engine
			if (mCurrentState != EPlayerStates.None)
			{
				//Disable the previous state
				if (mStateComponents[(int)mCurrentState])
				{
					//If it is not the first run, then we can disable the previous state
					mStateComponents[(int)mCurrentState].enabled = false;
				}
				else
				{
					//Else, display a warning
					Debug.Log("Can NOT disable state " + mCurrentState);
				}
			}

			//Enable the new state
			mCurrentState = newState;

			//None, or a state not found, has nothing to enable
			if (!mStateComponents[(int)mCurrentState])
			{
				return;
			}

			//Make sure the next state is enabled
			mStateComponents[(int)mCurrentState].enabled = true;

			//Play the State Sound
			PlayerState ps = mStateComponents[(int)mCurrentState] as PlayerState;

			// Every state component is assumed to be a PlayerState; otherwise ps is null here.
			ps.Sound();
		}
	}
	
	/// <summary>
	/// Get the current state component.
	/// </summary>
	/// <returns> The current state component or NULL if there isn't a currently active state. </returns>
	public PlayerState GetState()
	{
		// When the current state is None this slot is empty and null comes back.
		return mStateComponents[(int)mCurrentState] as PlayerState;
	}
}
