/*
 * Calls an Android plugin class through JNI. On start it asks the plugin to stop its service. On
 * quit it passes FuelManager.getTimeToFill, converted to milliseconds, to the plugin's appExit.
 * Start calls AppResume on the component found by the FuelServiceManager tag.
 */
using UnityEngine;

public class FuelPushServiceHandler : MonoBehaviour {
	public static AndroidJavaObject fuelPushServiceApi;
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
			AndroidJNI.AttachCurrentThread ();
		GameObject.FindGameObjectWithTag("FuelServiceManager").GetComponent<FuelPushServiceHandler>().AppResume();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void AppExit(int timeToNotify){
	

		// Zero and -1000 are replaced by -2000 before the value is multiplied by 1000.
		if(timeToNotify==0 || timeToNotify == -1000) {
			timeToNotify=-2000;
		}
		Debug.Log("timeToNotify  * 1000"+Constant.timeToNotify);
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					AndroidJavaClass pluginClass = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
					pluginClass.CallStatic("appExit",timeToNotify*1000,86400,"","","");
					pluginClass.Dispose();
				}
			}
	}
	public void AppResume(){
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				AndroidJavaClass pluginClass = new AndroidJavaClass("com.velmevo.fuelPushManager.MainActivity");
				pluginClass.CallStatic("StopService");
				pluginClass.Dispose();
			}
		}
	}
	void OnApplicationQuit() {
		Debug.Log("in game OnApplicationQuit");
		AppExit(FuelManager.getTimeToFill());
	}
  
}
