/*
 * Opens the Android share sheet with a plain-text message. shareText builds an ACTION_SEND intent
 * through the Java bridge, adds the subject and body extras, and starts it from the current Unity
 * activity.
 */
using UnityEngine;

public class Share : MonoBehaviour {

	private string subject = "Forage Tractor Farming Drive";

	private string body = "https://play.google.com/store/apps/details?id=com.example.farmgame.sim";
	
	public void shareText()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		
		// Each intent setter returns the intent, hence Call<AndroidJavaObject>; those returns are
		// discarded.
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		intentObject.Call<AndroidJavaObject>("setType", "text/plain");

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"),body);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		// The running activity, read from UnityPlayer, launches the intent.
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("startActivity", intentObject);
	}
	
}
