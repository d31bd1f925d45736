// Stand-in for the ad service plug-in (ObveZa.Android.Ad.AsterManager): a component that shows no ad.
namespace ObveZa.Android.Ad {

	/// <summary>
	/// Ad component: no ad service exists here, so it shows nothing.
	/// </summary>
	public class AsterManager : UnityEngine.MonoBehaviour {
	}
}
