// Stand-in for the analytics service plug-in (ObveZa.Android.Analytics.AnalyticsManager): logs what would be sent.
using UnityEngine;

namespace ObveZa.Android.Analytics {

	/// <summary>
	/// Tracks page views and events; here each is logged.
	/// </summary>
	public static class AnalyticsManager {

		/// <summary>
		/// Tracks a page view.
		/// </summary>
		public static void IsNullTrackPageView( string page ) {
			Debug.Log( "Analytics page view: " + page );
		}

		/// <summary>
		/// Tracks an event.
		/// </summary>
		public static void IsNullTrackEvent( string category, string action, string label, int value ) {
			Debug.Log( "Analytics event: " + category + " / " + action + " / " + label + " / " + value );
		}
	}
}
