using UnityEngine;

/// <summary>
/// ゲームオブジェクトの基底クラス
/// </summary>
public class CommonBase : MonoBehaviour {

	/// <summary>
	/// Awake()
	/// </summary>
	private void Awake() {
	}

	/// <summary>
	/// Start()
	/// </summary>
	private void Start() {
	}

	/// <summary>
	/// Update()
	/// </summary>
	private void Update() {
	}

	/// <summary>
	/// LateUpdate()
	/// </summary>
	private void LateUpdate() {
	}

	/// <summary>
	/// FixedUpdate()
	/// </summary>
	private void FixedUpdate() {
	}

	/// <summary>
	/// OnDestroy()
	/// </summary>
	private void OnDestroy() {
	}

	/// <summary>
	/// OnEnable()
	/// </summary>
	private void OnEnable() {
	}

	/// <summary>
	/// OnDisable()
	/// </summary>
	private void OnDisable() {
	}

	/// <summary>
	/// OnApplicationPause
	/// </summary>
	private void OnApplicationPause(bool pause) {
	}

	/// <summary>
	/// OnApplicationFocus
	/// </summary>
	private void OnApplicationFocus(bool focus) {
	}

	/// <summary>
	/// OnApplicationQuit
	/// </summary>
	private void OnApplicationQuit() {
	}


	#region Mouse

	/// <summary>
	/// OnMouseEnter
	/// </summary>
	private void OnMouseEnter() {
	}

	/// <summary>
	/// OnMouseOver
	/// </summary>
	private void OnMouseOver() {
	}

	/// <summary>
	/// OnMouseExit
	/// </summary>
	private void OnMouseExit() {
	}

	/// <summary>
	/// OnMouseDown
	/// </summary>
	private void OnMouseDown() {
	}

	/// <summary>
	/// OnMouseUp
	/// </summary>
	private void OnMouseUp() {
	}

	/// <summary>
	/// OnMouseUpAsButton
	/// </summary>
	private void OnMouseUpAsButton() {
	}

	/// <summary>
	/// OnMouseDrag
	/// </summary>
	private void OnMouseDrag() {
	}

	#endregion


	#region Physics

	/// <summary>
	/// OnTriggerEnter
	/// </summary>
	private void OnTriggerEnter() {
	}
    
	/// <summary>
	/// OnTriggerExit
	/// </summary>
	private void OnTriggerExit() {
	}

	/// <summary>
	/// OnTriggerStay
	/// </summary>
	private void OnTriggerStay() {
	}
    
	/// <summary>
	/// OnCollisionEnter
	/// </summary>
	private void OnCollisionEnter() {
	}

	/// <summary>
	/// OnCollisionExit
	/// </summary>
	private void OnCollisionExit() {
	}

	/// <summary>
	/// OnCollisionStay
	/// </summary>
	private void OnCollisionStay() {
	}

	/// <summary>
	/// OnControllerColliderHit
	/// </summary>
	private void OnControllerColliderHit() {
	}

	#endregion
}
