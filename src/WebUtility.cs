using UnityEngine;
using ObveZa.MonoBehaviour.WWW.Json;

/// <summary>
/// Requests to the ranking server; each one is started at once and watched through its WebBean.
/// </summary>
public static class WebUtility {

	/// <summary>
	/// Path of the ranking list under URL.Main.
	/// </summary>
	public const string RANKING_LIST = "/ranking/list";

	/// <summary>
	/// Path of the score registration under URL.Main.
	/// </summary>
	public const string RANKING_INSERT = "/ranking/insert";

	/// <summary>
	/// Asks for the ranking of the category (today, weekly, monthly, all).
	/// </summary>
	public static WebBean GetRanking(string category, string name) {
		JsonOperation operation = JsonManager.Create(URL.Main + RANKING_LIST, (System.Action)null, (System.Action)null,
		                                             "category", category,
		                                             Post.UserName, name);
		return Start(operation);
	}

	/// <summary>
	/// Registers a score with the player's country and device.
	/// </summary>
	public static WebBean InsertRanking(string name, int point, int level) {
		JsonOperation operation = JsonManager.Create(URL.Main + RANKING_INSERT, (System.Action)null, (System.Action)null,
		                                             Post.UserName, name,
		                                             "user_point", point.ToString(),
		                                             Post.UserLevel, level.ToString(),
		                                             Post.CountryCode, Global.country,
		                                             Post.DeviceId, Global.deviceId);
		return Start(operation);
	}

	/// <summary>
	/// Starts the operation when there is one; the bean reports an error when there is not.
	/// </summary>
	private static WebBean Start(JsonOperation operation) {
		if(operation != null) {
			operation.Start();
		}
		return new WebBean(operation);
	}
}
