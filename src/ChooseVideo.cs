/*
 * Turns the Unity Ads button on whenever this object is enabled.
 */
using UnityEngine;

public class ChooseVideo : MonoBehaviour {

    public GameObject unityAdsBt, adcolonyBt;

    void OnEnable()
    {
        unityAdsBt.SetActive(true);
    }
}
