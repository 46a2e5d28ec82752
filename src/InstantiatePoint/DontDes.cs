/*
 * Keeps its object alive across scene loads, starts billing and a bottom banner ad, and queries
 * the two products three seconds later.
 */
using UnityEngine;

public class DontDes : MonoBehaviour {
	
	void Awake () 
	{
		DontDestroyOnLoad (this.gameObject);
	}

	void Start ()
	{
		GoogleIAB.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
		Invoke ("WaitInit", 3.0f);
		AdMobAndroid.init ("YOUR_ADMOB_AD_UNIT_ID");
		AdMobAndroid.createBanner(AdMobAndroidAd.smartBanner,AdMobAdPlacement.BottomCenter);
	}

	public void WaitInit ()
	{
		GoogleIAB.queryInventory(new string[]{ "buyalltanks", "maxlevel" } );
	}
}
