/*
 * In Awake, activates or deactivates this object and each listed object according to the Android
 * flag.
 */
using UnityEngine;

public class PlatformEnabler : MonoBehaviour
{
    public bool IOS;

    public bool Android;

    public GameObject[] GameObjects;

    private void Awake()
    {
        gameObject.SetActive(Android);
        foreach (var go in GameObjects)
        {
            go.SetActive(Android);
        }
    }
}
