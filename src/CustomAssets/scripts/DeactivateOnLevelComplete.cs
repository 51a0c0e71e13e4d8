using UnityEngine;

//deactivate an object once the level is complete, and the state has been reached
//script makes object permanently inactive.
public class DeactivateOnLevelComplete : MonoBehaviour {
	void Update () {
		if(LevelSession.GetInstance() == null){
			return;
		}
		
		//will deactivate on level completion, no memory of prior state.
		if(LevelSession.GetInstance().IsLevelComplete()){
			// Once inactive, Update no longer runs, so nothing here reactivates the object.
			gameObject.SetActive(false);
		}
	}
}
