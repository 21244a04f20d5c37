/*
 * Publishes the most recently awakened instance through a static field and exposes AdColony
 * identifiers for the Inspector.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

    public static AdsManager _adsManager;
    //AdColony:

     public string AdColonyAppID;	
     public string AdColonyZoneID;
     public string AdColonyVersio;

    // Use this for initialization
    void Awake () {
        _adsManager = this;

           
        }
}
