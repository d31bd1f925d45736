/*
 * Handles the three message box answers by mode string. Only a positive answer with ExitGame does
 * anything, quitting the application; the neutral and negative handlers only log.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {

	public class Mode {
		public const string None = "None";
		public const string ExitGame = "ExitGame";
	}

	public void MessageBoxPositive(string mode) {
		Debug.Log("MessageBox:MessageBoxPositive(mode:" + mode + ")");
		switch(mode) {
		case "ExitGame":
			Application.Quit();
			break;
		}
	}

	public void MessageBoxNeutral(string mode) {
		Debug.Log("MessageBox:MessageBoxNeutral(mode:" + mode + ")");
		switch(mode) {
		case "ExitGame":
			break;
		}
	}

	public void MessageBoxNegative(string mode) {
		Debug.Log("MessageBox:MessageBoxNegative(mode:" + mode + ")");
		switch(mode) {
		case "ExitGame":
			break;
		}
	}

}
