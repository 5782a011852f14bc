using UnityEngine;
using UnityAndroid;
using System.Collections.Generic;

/**
 * 
 * This is an example to help developers get started integrating Mobile Core into their 
 * Android Applications.
 * 
 */
public class MobilecoreExample : MonoBehaviour,  MobilecoreCallbackListener, MobilecoreOnAdUnitEventListener {

	//This has to be filled in with a proper Development Hash obatined from the Dev Portal
	public string DEV_HASH =  "INSERT_YOU_DEV_HASH_HERE";
	
	/// <summary>
	/// Static, so the instance is shared across scene loads together with the object kept by
	/// DontDestroyOnLoad.
	/// </summary>
	private static MobilecoreAndroid mMobilecoreAndroid;
	
	private static Dictionary<string, int> cv;

	
	//Callback responses
	private string offerwallCallbackString = "-";
	private string isDirectToMarketReadyString = "-";
	private string isStickeeShowingString = "-";
	private string isStickeeShowingOffersString = "-";
	
	private string eventStringInterstitial = "-";
	private string eventStringStickeez = "-";
	private string eventStringDTM = "-";
	
	 void Awake() {
		
		//Fill user properties to target your campaigns
		MobilecoreUserProperties userProperties = new MobilecoreUserProperties();
		// Targeting properties handed to Mobile Core when it is set up.
		userProperties.setAgeRange(20, 40);
		userProperties.setGender(1);
		
		// These ad units are requested in advance so they can show without delay.
		string[] adUnitsToPrecache = new string[]{"INTERSTITIAL", "DIRECT_TO_MARKET", "STICKEEZ"};
		
		//Initialize the Mobile Core instance
		mMobilecoreAndroid = new MobilecoreAndroid(
				DEV_HASH, 
				0,
				gameObject,
				userProperties,
				adUnitsToPrecache); 
		
		//AdUnit events callback
		mMobilecoreAndroid.SetAdUnitEventListener();
		
		//So this does not reset on scene chanes
		DontDestroyOnLoad(gameObject);
	}
	
	
	// Update is called once per frame
	void Update () {}
	
	public void ShowIntersatial(){}
	
	public void ShowBanner() {}
	
	/**
	 * Button to close the banner
	 */
	public void HideBanner() {
		// Fails if called before Awake has created the instance.
		mMobilecoreAndroid.HideStickee();
	}
	
	
	private void OnGUI() {
		
	}
	
	
	/**
	 * Event where the Server response method for Offerwall will come in 
	 */
	public void OnConfirmation(string responseString) {
		
		offerwallCallbackString = responseString;
		// The response strings are only logged; no game state depends on them.
		switch(responseString) {
			 case "INTERSTITIAL_BACK" :
				 print ("OnConfirmation, CallbackEvent.INTERSTITIAL_BACK");
				 break;
			 case "INTERSTITIAL_NO_CONNECTION":
				 print ("OnConfirmation, CallbackEvent.INTERSTITIAL_NO_CONNECTION");
				 break;
			 case "INTERSTITIAL_QUIT":
				 print ("OnConfirmation, CallbackEvent.INTERSTITIAL_INTERSTITIAL_QUIT");		
				 break;
		}
	}
	
	/**
	 * Event where the Interstitial starts showing, finishes showing, is not shown or is killed
	 */
	public void OnInterstitialEvent(string eventName) {
		eventStringInterstitial = "OnInterstitialEvent_" + eventName;
	}

	/**
	 * Event where the Stickeez banner starts showing, finishes showing or is not shown
	 */
	public void OnStickeezEvent(string eventName) {
		eventStringStickeez = "OnStickeezEvent_" + eventName;
		// The banner shows as soon as Mobile Core reports it is ready, with no further trigger.
		if(eventName.Equals("AD_UNIT_READY")) {
			mMobilecoreAndroid.ShowStickee();
		}
	}

	/**
	 * Event where the Direct to Market banner starts showing, finishes showing or is not shown
	 */
	public void OnDirectToMarketEvent(string eventName) {
		eventStringDTM = "OnDirectToMarketEvent_" + eventName;
	}
}
