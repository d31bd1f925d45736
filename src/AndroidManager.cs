using UnityEngine;

public class AndroidManager : MonoBehaviour {
	/// <summary>
	/// Seconds of calls needed after a press before another press is accepted.
	/// </summary>
	public const float WAIT_BUTTON_TIME = 1;

	public static float waitButtonTime = 0;

	// Update is called once per frame
	void Update () {
	
	}

	public static bool AndroidButton(KeyCode key) {
		// Time is added only while the method is being called, so it takes about a second of calls
		// after each press before another press is accepted.
		if(waitButtonTime < WAIT_BUTTON_TIME) {
			waitButtonTime += Time.deltaTime;
			return false;
		}

		// Returns false on other platforms, so the back-key handling does nothing outside Android.
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(key)) {
			waitButtonTime = 0;
			return true;
		}

		return false;
	}
}
