/*
 * Asks an Android Java plugin singleton to generate the advertising ID. It passes the current
 * Unity activity and the given GameObject name, and returns the plugin's boolean result.
 */
using UnityEngine;

public class AdvertisementIdentifierWrapper
{
	private static AndroidJavaObject _plugin;
	private static AndroidJavaObject activityContext = null;

	public static bool init(string gameObjectName)
	{

		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			activityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}

		using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.obveria.sdk.deviceid.AdvertisingIDUnityWrapper"))
		{
			_plugin = pluginClass.CallStatic<AndroidJavaObject>("getInstance");
		}

		return _plugin.Call<bool>("generateAdvertisingId", activityContext, gameObjectName);

	}
}
