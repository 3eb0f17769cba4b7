/*
 * Casts a 100-unit ray along this object's forward each frame: a hit on layer 8 moves the floor
 * marker, a hit on UI layer 5 activates any OculusGuiElement and puts the GUI marker on it, and a
 * UI miss parks that marker far away.
 */
using UnityEngine;

public class FloorMarker : MonoBehaviour {
	public OculusGuiElement guiElement;

	public Transform marker;
	public Transform guimarker;
	private Vector3 parkedpos;
	// Use this for initialization
	void Start () {
		parkedpos = new Vector3(-1000,-1000,-1000);
	}
	
	void FixedUpdate () {
	
	}
    void Update()
    {
        RaycastHit hit;
        int layerMask = 1 << 8;

        if (Physics.Raycast(transform.position, transform.forward, out hit, 100.0f, layerMask) && marker != null)
        {
            marker.position = hit.point + new Vector3(0.0f, 0.1f, 0.0f);
        }

        layerMask = 1 << 5;

        if (Physics.Raycast(transform.position, transform.forward, out hit, 100.0f, layerMask))
        {
            // This is an assignment, not a comparison: the field takes the hit's component or
            // null, and a Unity object tests true only when it exists.
            if(guiElement = hit.transform.gameObject.GetComponent<OculusGuiElement>())
            {
                guiElement.activate();
            }

            if (guimarker != null)
            {
                guimarker.position = hit.point + new Vector3(0, 0, -0.2f);
                // Points the marker along the hit object's forward axis.
                guimarker.LookAt(guimarker.position + hit.transform.forward * 10.0f);
            }
        }
        else
        {
            if (guimarker != null)
            {
                guimarker.position = parkedpos;
            }
        }
    }
}
