/*
 * Opens a fixed web page in the system browser whenever OnClick arrives.
 */
using UnityEngine;

public class MoreButton : MonoBehaviour {
    const string MORE_URL = "http://more-apps.example/";

	void Start () {
	}
	
	void Update () {
	}

    void OnClick()
    {
        Application.OpenURL( MORE_URL );
    }
}
