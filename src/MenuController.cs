/*
 * Runs the menu screens. On enable it plays the intro animation, fills in missing preferences,
 * shows the player name and requests the global highscore list. Panel changes happen in two
 * stages: a public method sets a close target, plays menuout on the leaving panel and marks a
 * transition in progress. FixedUpdate acts only once transitionInProgress is false again; it then
 * hides the leaving panel, shows the next one and plays menuin. GetScore turns the server reply
 * into three text columns of players, scores and level names.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuController : MonoBehaviour {
	
	/// <summary>
	/// FixedUpdate handles only showintro and the three close targets listed in its switch.
	/// </summary>
	public enum TransitionTarget
	{
		none, showintro, closeintro, showmainmenu, closemainmenu, shownamepanel, closenamepanel, showoptionspanel, closeoptionspanel
	}

	/// <summary>
	/// Sent as the v query parameter with the highscore request.
	/// </summary>
	private int version = 20;

	public GameManager gamemanager;
	public bool transitionInProgress = false;
	public TransitionTarget transitionTarget = TransitionTarget.none;
	
	public GameObject introPanel;
	public GameObject levelPanel;

	public GameObject highscorePanel;
	public GameObject usernamePanel;
	public GameObject optionsPanel;

	public Text highscore;	
	public Text playername;
	public Text playername2;

	public AnimationClip menuin;
	public AnimationClip menuout;

	public Text globalscoresText;
	public Text globalplayersText;
	public Text globaltimesText;

	
	public void OnEnable(){
		transitionTarget = TransitionTarget.showintro;
		introPanel.animation.clip = menuin;
		introPanel.animation.Play();
		transitionInProgress = true;
		
		if (!PlayerPrefs.HasKey("playername")) {
			// Random.Range with ints excludes the upper bound, so this gives names such as
			// "CB4821", from CB1 to CB99999.
			PlayerPrefs.SetString("playername", "CB"+Random.Range(1,100000));
		}
		if (!PlayerPrefs.HasKey("music")) {
			PlayerPrefs.SetInt("music", 1);
		}
		if (!PlayerPrefs.HasKey("score")) {
			PlayerPrefs.SetInt("score", 1);
		}
		
		playername.text = PlayerPrefs.GetString("playername");//User name;
		playername2.text = PlayerPrefs.GetString("playername");//User name;

		UpdateStats();
	}

	public void UpdateStats(){
		globalscoresText.text = string.Empty;
		// The placeholder stays if the reply has no ';' or the request fails.
		globalplayersText.text = "Retrieving Global Highscore List.";
		globaltimesText.text = string.Empty;
		// A gear_gaze value of 1 selects the gaze leaderboard; any other value selects the gamepad
		// one.
		bool gazeInput = PlayerPrefs.GetInt("gear_gaze")==1;
		string scoreURL = string.Empty;
		if(gazeInput){
			scoreURL = "http://scores.example/gamestats/ntt_getall.php?version=cardboardgaze"+"&v="+version;
		}else{
			scoreURL = "http://scores.example/gamestats/ntt_getall.php?version=gamepad"+"&v="+version;
		}
		WWW scoreWWW = new WWW (scoreURL);
		// The request starts when WWW is constructed; the coroutine waits for it and fills in the
		// labels.
		StartCoroutine (GetScore (scoreWWW));
	}
	
	public void showUsernamePanel(){
		// The options panel closes first; FixedUpdate then opens the username panel.
		transitionTarget = TransitionTarget.closeoptionspanel;
		optionsPanel.animation.clip = menuout;
		optionsPanel.animation.Play();
		transitionInProgress = true;
	}
	
	public void FixedUpdate() {
		// Nothing happens until the current animation step has cleared transitionInProgress.
		if(transitionTarget != TransitionTarget.none && transitionInProgress == false) {
			switch(transitionTarget) {
			// showintro does nothing here; the line after the switch resets it to none.
			case TransitionTarget.showintro:
				break;
			case TransitionTarget.closenamepanel:
				usernamePanel.SetActive(false);
				optionsPanel.SetActive(true);
				transitionTarget = TransitionTarget.showoptionspanel;
				optionsPanel.animation.clip = menuin;
				optionsPanel.animation.Play();
				transitionInProgress = true;
				break;
			case TransitionTarget.closeoptionspanel:
				optionsPanel.SetActive(false);
				usernamePanel.SetActive(true);
				transitionTarget = TransitionTarget.shownamepanel;
				usernamePanel.animation.clip = menuin;
				usernamePanel.animation.Play();
				transitionInProgress = true;
				break;
			case TransitionTarget.closeintro:
				introPanel.SetActive(false);
				transitionTarget = TransitionTarget.showmainmenu;
				highscorePanel.animation.clip = menuin;
				highscorePanel.animation.Play();
				
				levelPanel.animation.clip = menuin;
				levelPanel.animation.Play();

				optionsPanel.animation.clip = menuin;
				optionsPanel.animation.Play();

				transitionInProgress = true;
				levelPanel.SetActive(true);
				highscorePanel.SetActive(true);

				optionsPanel.SetActive(true);
				break;
			}
			// This also overwrites the show targets set in the cases above, so only
			// transitionInProgress carries over to the next step.
			transitionTarget = TransitionTarget.none;
		}
	}
	
	public void showOptionsPanel(){
		// The reverse of showUsernamePanel; it also reloads the name labels from preferences.
		transitionTarget = TransitionTarget.closenamepanel;
		usernamePanel.animation.clip = menuout;
		usernamePanel.animation.Play();
		transitionInProgress = true;
		playername.text = PlayerPrefs.GetString("playername");//User name;
		playername2.text = PlayerPrefs.GetString("playername");//User name;
	}
	
	
	IEnumerator GetScore(WWW www)
	{
		yield return www;
		//check for errors  
		if (www.error == null)
		{   
			//if success read the string  
			Debug.Log("WWW Ok!: " + www.text);  
			string globalplayers = string.Empty;
			string globalscores = string.Empty;
			string globaltimes = string.Empty;
			// Records end in ';' and fields are split on ','. For example, "Ann,120,3;Bob,90,1;"
			// gives players Ann and Bob, scores 120 and 90, and levels Ominous Office and Bleak
			// Bedroom.
			string resultString = www.text.Replace("\n", string.Empty);
			
			if(resultString.Contains(";")){
				string[] token = resultString.Split(';');
				foreach(string t in token){
					// A token without a comma, such as the empty one after a trailing ';', is
					// skipped. Any other record needs at least three fields.
					if(t.Contains(",")){
					  string[] itemTokens = t.Split(',');
					  globalplayers += itemTokens[0]+"\n";
					  globalscores += itemTokens[1]+"\n";
					  // Level codes 1 to 6 become names; any other value is shown as it is.
					  if(itemTokens[2]=="1"){
					  	itemTokens[2] = "Bleak Bedroom";
					  }
					  if(itemTokens[2]=="2"){
					  	itemTokens[2] = "Creepy Christmas";
					  }
					  if(itemTokens[2]=="3"){
					  	itemTokens[2] = "Ominous Office";
					  }
					  if(itemTokens[2]=="4"){
					  	itemTokens[2] = "Killer Kitchen";
					  }
					  if(itemTokens[2]=="5"){
					  	itemTokens[2] = "Attic Angst";
					  }
					  if(itemTokens[2]=="6"){
					  	itemTokens[2] = "Playground Panic";
					  }
					  globaltimes += itemTokens[2]+"\n";
					}
				}
				
				globalscoresText.text = globalscores;
				globalplayersText.text = globalplayers;
				globaltimesText.text = globaltimes;
				
			}
		}else
		{    
			//error  
			Debug.Log("WWW Error: "+ www.error); 
			
		}    
	}
	
	
	
	public void closeIntro() {
		// After the intro closes, FixedUpdate shows the highscore, level and options panels
		// together.
		transitionTarget = TransitionTarget.closeintro;
		transitionInProgress = true;
		introPanel.animation.clip = menuout;
		introPanel.animation.Play();
		playername.text = PlayerPrefs.GetString("playername");//User name;
		playername2.text = PlayerPrefs.GetString("playername");//User name;
	}
	
}
