using UnityEngine;

/// <summary>
/// グローバル.
/// </summary>
public class Global : MonoBehaviour {
	
	/// <summary>
	/// モノビヘイビア.
	/// </summary>
	public static MonoBehaviour mono;

	/// <summary>
	/// Set in SceneManager.Awake.
	/// </summary>
	public static SceneManager scene;
	
	/// <summary>
	/// デバイスID.
	/// </summary>
	public static string deviceId;
	
	/// <summary>
	/// 国番号.
	/// </summary>
	public static string country;
}
