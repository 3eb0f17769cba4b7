/*
 * Handles fades and scene changes. On start or enable it fades in from black. LoadLevel fades out,
 * clears the current scene roots, shows an additive loading scene, and loads the level
 * asynchronously after 14 seconds. Level numbers map to build index plus one, and index 0 is the
 * main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GameObject mainMenuScene;

	public Fadesphere fadesphere;
    public AnimationClip fadeout;
	// Use this for initialization
	void Start () {
		fadesphere = GameObject.Find ("fadesphere").GetComponent<Fadesphere>();
		fadesphere.FadeIn ();
	}
	void OnEnable()
	{
		fadesphere = GameObject.Find ("fadesphere").GetComponent<Fadesphere>();
		fadesphere.FadeIn ();
		// Removes a loading-scene root left over from an earlier load.
		if(GameObject.Find("loadlevelscene") != null)
		{
			Destroy(GameObject.Find("loadlevelscene"));
		}
	}
	public void LoadMainMenu()
	{
		Application.LoadLevelAsync(0);

	}
	public void LoadLevel(int level)
	{
        fadesphere.FadeOut();

        // The one-second wait matches the Fadesphere's one-unit-per-second fade, so the screen is
        // black before objects are destroyed.
        StartCoroutine(WaitForFadeToFinish(1.0f, level));
	
	}
	void FixedUpdate () {
	
	}
	public void RestartLevel(int level)
	{
		fadesphere.FadeOut();
		// For example, level 2 restarts by loading build index 3 synchronously once the fade ends.
		StartCoroutine(WaitForFadeToFinishRestart(1.0f, level+1));
	}
	IEnumerator WaitForFadeToFinishRestart(float waitTime, int level)
	{
		yield return new WaitForSeconds(waitTime);

		Application.LoadLevel(level);
	}
	IEnumerator WaitForFadeToFinish(float waitTime, int level)
{
		yield return new WaitForSeconds(waitTime);

		if (mainMenuScene != null) {
			Destroy (mainMenuScene);
		}
		if(GameObject.Find ("loadlevelscene") != null){
		Destroy( GameObject.Find ("loadlevelscene") );
		}

		if(GameObject.Find ("Level1Scene") != null){
			Destroy( GameObject.Find ("Level1Scene") );
		}
		if(GameObject.Find ("Level2Scene") != null){
			Destroy( GameObject.Find ("Level2Scene") );
		}
		if(GameObject.Find ("Level3Scene") != null){
			Destroy( GameObject.Find ("Level3Scene") );
		}
		if(GameObject.Find ("Level4Scene") != null){
			Destroy( GameObject.Find ("Level4Scene") );
		}

		Application.LoadLevelAdditiveAsync("loadinglevel");
		
		fadesphere.FadeIn ();
		// The loading scene stays visible until LoadWithScreen loads build index level+1.
		StartCoroutine (LoadWithScreen(5.0f,level));
}
IEnumerator LoadWithScreen(float waitTime, int level)
{
	yield return new WaitForSeconds(14.0f);

	Application.LoadLevelAsync(level+1);
}
}
