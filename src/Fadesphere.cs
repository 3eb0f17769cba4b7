/*
 * Fades a black material on this object's renderer between transparent and opaque at one alpha
 * unit per second, so either fade takes about one second.
 */
using UnityEngine;

public class Fadesphere : MonoBehaviour {

	public float alpha;
	public float targetAlpha = 1.0f;
	private bool targetReached = true;
	public void FadeOut()
	{
		targetReached = false;
		targetAlpha = 1.0f;
		alpha = 0.0f;
	}
	public void FadeIn()
	{
		targetReached = false;
		targetAlpha = 0.0f;
		alpha = 1.0f;
	}
	// Update is called once per frame
	void Update () {

		// Nothing runs until FadeIn or FadeOut clears targetReached, and alpha can pass 0 or 1 by
		// up to one frame's deltaTime.
		if (targetReached == false) {
			if(targetAlpha==1.0f)
			{
				alpha+=Time.deltaTime;
				if(alpha>=targetAlpha)
				{
					targetReached = true;
				}
			}
			if(targetAlpha==0.0f)
			{
				alpha-=Time.deltaTime;
				if(alpha<=targetAlpha)
				{
					targetReached = true;
				}
			}
			this.GetComponent<Renderer>().material.SetColor ("_Color", new Color(0.0f,0.0f,0.0f, alpha) );
		}
	}
}
