/*
 * Logs the name of each touched object whose OnClick reaches this component.
 */
using UnityEngine;

public class PlayManager : MonoBehaviour {

	void OnClick( TouchUtility touch ) {
		Debug.Log( touch.name );
	}
}
