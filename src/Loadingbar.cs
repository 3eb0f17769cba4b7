/*
 * Fills the attached UI image over time, reaching full when elapsedTime equals targettime seconds.
 */
using UnityEngine;

public class Loadingbar : MonoBehaviour {

	public float elapsedTime = 0.0F;
	public float targettime = 5.0f;
	public UnityEngine.UI.Image img;

	// Use this for initialization
	void Start () 
	{
		img = GetComponent<UnityEngine.UI.Image> ();
	}

	void FixedUpdate ()
	{
		elapsedTime += Time.deltaTime;
		// For example, 2.5 of 5 seconds gives a fill of 0.5.
		img.fillAmount = elapsedTime / targettime;
	}
}
