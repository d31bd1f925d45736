/*
 * Tracks a page view for category when enabled and an event with value 1 on click. The static init
 * flag is shared by every instance, so only one page view is sent until any instance is disabled.
 */
using UnityEngine;

using ObveZa.Android.Analytics;

public class AnalyticsManager : MonoBehaviour {
	
	public string category = "Title";
	public string action = "Click";
	public string label = "Title_Play";
	
	public static bool init = false;
	
	void OnEnable() {
		if(!init) {
			init = true;
			ObveZa.Android.Analytics.AnalyticsManager.IsNullTrackPageView(category);
		}
	}
	
	void OnDisable() {
		init = false;
	}
	
	void OnClick() {
		ObveZa.Android.Analytics.AnalyticsManager.IsNullTrackEvent(category, action, label, 1);
	}

}
