/*
 * Starts an asynchronous load of scene index 1 once, guarded by a flag.
 */
using UnityEngine;

public class LoadMainMenuScene : MonoBehaviour {
	
	private bool loading;
	void FixedUpdate () {
		if(!loading){
			loading = true;
			Application.LoadLevelAsync(1);
		}
		
	}
}
