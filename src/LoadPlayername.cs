using UnityEngine;

public class LoadPlayername : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GetComponent<UnityEngine.UI.Text> ().text = PlayerPrefs.GetString("playername");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
