/*
 * Deactivates its GameObject at start when running on the selected platform.
 */
using UnityEngine;

public class HideOnPlatform : MonoBehaviour
{
    public RuntimePlatform platform;
    // Use this for initialization
    void Start()
    {
        if(platform == Application.platform)
        {
            gameObject.SetActive(false);
        }
    }
}
