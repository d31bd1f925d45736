using UnityEngine;
using ObveZa.Android;

/// <summary>
/// メインマネージャ.
/// </summary>
public class MainManager : MonoBehaviour {

	/// <summary>
	/// IDのスタート.
	/// </summary>
	void Awake() {
		// Static fields hold the first instance values for other scripts to read.
		Global.mono = this;
		Global.deviceId = UserDataManager.GetDeviceID();
		Global.country = UserDataManager.GetCountry();
	}
	
	// Use this for initialization
	void Start () {

	}
	
	void FinishMorePage() {

	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Update is called every frame, if the MonoBehaviour is enabled.
	void LateUpdate() {
	}
	
	// Update is called every fixed framerate frame, if the MonoBehaviour is enabled.
	void FixedUpdate() {
	}
	
	// Destroy になる前に呼ばれる.
	void OnDestroy() {
	}
	
	// MonoBehaviour が Enable になった時 (アクティブになった時) に呼ばれる.
	// activeInHierarchy が true のときも含みます.
	void OnEnable () {
	}
	
	// MonoBehaviour が Disable になった時に呼ばれる.
	void OnDisable () {
	}
	
	/// <summary>
	/// アプリケーション停止.
	/// </summary>
	/// <param name="pause">ポーズ.</param>
	void OnApplicationPause( bool pause ) {
	}
	
	/// <summary>
	/// フォーカスが当たった時.
	/// </summary>
	/// <param name="focus">フォーカス.</param>
	void OnApplicationFocus( bool focus ) {
	}
	
	/// <summary>
	/// アプリケーション終了.
	/// </summary>
	void OnApplicationQuit () {
	}
}
