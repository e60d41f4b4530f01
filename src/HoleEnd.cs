using UnityEngine;

public class HoleEnd : PlayerState {
	
	/// <summary>
	/// Defaults to layers 9, 10, 11 and 14.
	/// </summary>
	public LayerMask LayerForFloor = 1 << 9 | 1 << 10 | 1 << 11 | 1 << 14;

    private Vector3 mPosition;
    private Vector3 mEulerAngles;
	private bool mLevelStateChanged;
	private bool mEndHole;
    private bool mPositionFound;

    void Update () {
		// Nothing runs until MovePlayerToEndPosition has placed the player.
		if(!mEndHole) {
			return;
		}
		
		base.Update();
		
		//if the animation is finished we can update the level state
		if(!mAnim.IsPlaying(AnimationToPlay.name) && !mLevelStateChanged) {
			var go  		 = GameObject.FindWithTag("LevelScripts");
			LevelStates ls 	 = go.GetComponent(typeof(LevelStates)) as LevelStates;
			ls.OnPlayerFinalizesEndAnimation();
			mLevelStateChanged = true;
		}
	}
	
	/// <summary>
	/// The end-position marker the level places (G_EndPos), once the player passes through it, gives the end
	/// position, dropped to the floor below it.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(!other.name.StartsWith("G_EndPos"))
			return;
		mPosition = other.transform.position;
		RaycastHit hit;
		if(Physics.Raycast(mPosition, Vector3.down, out hit, Mathf.Infinity, LayerForFloor)) {
			mPosition = hit.point;
		}
		mEulerAngles = other.transform.eulerAngles;
		mPositionFound = true;
	}
	
	/// <summary>
	/// Moves the player to the end position
	/// </summary>
	public void MovePlayerToEndPosition() {
		//check if we have a correct information to move the player in the HoleEnd
		//maybe he didn't pass through any trigger so we don't have any information
		//to move him
		if(mPositionFound) {
            this.transform.position    = mPosition;
            this.transform.eulerAngles = mEulerAngles;
            mLevelStateChanged         = false;
            mEndHole = true;
            Debug.Log("Setting pos for player due to HoleEnd at: " + mPosition);
        }
        else {
            Debug.LogError("Hole end but there is no position assigned");
        }
	}
}
