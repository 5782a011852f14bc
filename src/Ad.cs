/*
 * Starts an AppTrackerAndroid session, subscribes to its four module events and asks for the
 * "inapp" placement to be cached. When the cache event arrives, the module is shown, at most once
 * while the global flag stays set. The other three handlers only log.
 */
using UnityEngine;

public class Ad : MonoBehaviour
{

	private float xCentre = Screen.width/2;
	private float yCentre = Screen.height/2;

	void Start ()
	{	Screen.orientation = ScreenOrientation.AutoRotation;
		AppTrackerAndroid.startSession("YOUR_APPTRACKER_API_KEY");

		AppTrackerAndroid.onModuleClosedEvent += onModuleClosedEvent;
		AppTrackerAndroid.onModuleFailedEvent += onModuleFailedEvent;
		AppTrackerAndroid.onModuleLoadedEvent += onModuleLoadedEvent;
		AppTrackerAndroid.onModuleCachedEvent += onModuleCachedEvent;
		AppTrackerAndroid.loadModuleToCache("inapp");
	}

	void OnDestroy ()
	{
		// The events are reached through the type, so without removing the handlers they would
		// keep calling into this destroyed component.
		AppTrackerAndroid.onModuleClosedEvent -= onModuleClosedEvent;
		AppTrackerAndroid.onModuleFailedEvent -= onModuleFailedEvent;
		AppTrackerAndroid.onModuleLoadedEvent -= onModuleLoadedEvent;
		AppTrackerAndroid.onModuleCachedEvent -= onModuleCachedEvent;
	}

	void onModuleClosedEvent (string placement) {
		print("onModuleClosed:" + placement);
	}
	
	void onModuleFailedEvent (string placement, string error, bool cached) {
		print("onModuleFailed:" + placement + ":" + error + ":" + cached);
	}
	
	void onModuleLoadedEvent (string placement) {
		print("onModuleLoaded:" + placement);
	}
	
	void onModuleCachedEvent (string placement) {
		print("onModuleCached:" + placement);
		// Being global, this flag keeps the cached module from showing again when this component
		// is recreated; ResetVariables in LoadinBehaviour does not clear it.
		if(!GlobalInfo.MainGameInfo.leadboltFlag)
		{
			AppTrackerAndroid.loadModule("inapp");
			GlobalInfo.MainGameInfo.leadboltFlag = true;
		}
	}
}
