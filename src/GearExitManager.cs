/*
 * Opens an Oculus platform menu from the Escape key or Start button, acting on release: a hold of
 * 0.75 seconds or more issues PlatformUI, and a shorter press issues PlatformUIConfirmQuit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GearExitManager : MonoBehaviour
{
    private float timer;
    private bool pushing;
    private bool blocked;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape) || Input.GetButton("Start"))
        {
            timer += Time.deltaTime;
            pushing = true;
        }
        if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Start"))
        {
            pushing = false;
        }
        // Acting only after release measures the whole hold; for example, 0.5 s gives the quit
        // confirmation and 1.0 s gives the platform menu.
        if (!pushing && !blocked)
        {
            if (timer >= 0.75f)
            {
                OVRPluginEvent.Issue(RenderEventType.PlatformUI);
                timer = 0;
                blocked = true;
                // Blocks further events for 0.5 seconds, after which BlockElement clears the timer
                // and pushing.
                StartCoroutine(BlockElement(0.5f));
            }
            else if (timer > 0.0f && timer < 0.75f)
            {
                OVRPluginEvent.Issue(RenderEventType.PlatformUIConfirmQuit);
                blocked = true;
                StartCoroutine(BlockElement(0.5f));
            }
        }
    }
    IEnumerator BlockElement(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
        blocked = false;
        timer = 0;
        pushing = false;
	}
}
