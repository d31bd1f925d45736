// Stand-in for the device's dialog plug-in (ObveZa.Android.Dialog.SimpleDialog): Open logs the dialog; the host presses a button with SimpleDialog.Press.
using UnityEngine;

namespace ObveZa.Android.Dialog {

	/// <summary>
	/// A dialog with a title, a text and up to three buttons; each button sends its method to its object.
	/// </summary>
	public class SimpleDialog : UnityEngine.MonoBehaviour {

		/// <summary>
		/// Method names a button can send.
		/// </summary>
		public static class Name {
			public const string Positive = "Positive";
			public const string Neutral = "Neutral";
			public const string Negative = "Negative";
		}

		/// <summary>
		/// The dialog shown now, or null.
		/// </summary>
		public static SimpleDialog current;

		/// <summary>
		/// Title.
		/// </summary>
		public string title;

		/// <summary>
		/// Body text.
		/// </summary>
		public string text;

		/// <summary>
		/// Button texts.
		/// </summary>
		public string positiveText, neutralText, negativeText;

		/// <summary>
		/// Objects each button sends its method to.
		/// </summary>
		public GameObject positiveGameObject, neutralGameObject, negativeGameObject;

		/// <summary>
		/// Method names each button sends.
		/// </summary>
		public string positiveMethod, neutralMethod, negativeMethod;

		/// <summary>
		/// Nothing to prepare: the device draws the dialog.
		/// </summary>
		protected void Start() {
		}

		/// <summary>
		/// Nothing to do each frame: the host presses the buttons.
		/// </summary>
		protected void Update() {
		}

		/// <summary>
		/// Shows the dialog.
		/// </summary>
		public void Open() {
			Debug.Log( "Dialog: " + title + " / " + text + " [" + positiveText + "] [" + neutralText + "] [" + negativeText + "]" );
			current = this;
		}

		/// <summary>
		/// Presses a button ("positive", "neutral" or "negative") of the dialog shown: sends its method
		/// to its object and closes the dialog. False when no dialog is shown or the button is unknown.
		/// </summary>
		public static bool Press( string button ) {
			SimpleDialog dialog = current;
			if( dialog == null || button == null ) {
				return false;
			}
			GameObject target;
			string method;
			switch( button.ToLowerInvariant() ) {
			case "positive":
				target = dialog.positiveGameObject;
				method = dialog.positiveMethod;
				break;
			case "neutral":
				target = dialog.neutralGameObject;
				method = dialog.neutralMethod;
				break;
			case "negative":
				target = dialog.negativeGameObject;
				method = dialog.negativeMethod;
				break;
			default:
				return false;
			}
			current = null;
			if( target != null && !string.IsNullOrEmpty( method ) ) {
				target.SendMessage( method, null, SendMessageOptions.DontRequireReceiver );
			}
			return true;
		}
	}
}
