/*
 * At scene start, initialises Chartboost, then caches and immediately shows the "default"
 * interstitial.
 */
using UnityEngine;
using Chartboost;

public class chartBoostScript : MonoBehaviour {


	void Start () {
        CBBinding.init();
        CBBinding.cacheInterstitial("default");
        CBBinding.showInterstitial("default");
    }
	
}
