// Stand-in for the UI toolkit's UIInput, UIDraggablePanel and UIRoot: the settings the scripts read and write, kept as plain state.
using UnityEngine;

/// <summary>
/// A text field the player types into.
/// </summary>
public class UIInput : MonoBehaviour {

	/// <summary>
	/// Text typed.
	/// </summary>
	public string text = string.Empty;
}

/// <summary>
/// A scrollable panel of children.
/// </summary>
public class UIDraggablePanel : MonoBehaviour {

	/// <summary>
	/// Asks the panel to fit its clipping to the children again (no clipping is drawn here).
	/// </summary>
	public bool repositionClipping;
}

/// <summary>
/// Root of the UI: how the screen height maps to UI units.
/// </summary>
public class UIRoot : MonoBehaviour {

	/// <summary>
	/// Whether the height follows the screen rather than manualHeight.
	/// </summary>
	public bool automatic = true;

	/// <summary>
	/// Height in UI units when not automatic.
	/// </summary>
	public int manualHeight = 720;

	/// <summary>
	/// Smallest height allowed.
	/// </summary>
	public int minimumHeight = 320;

	/// <summary>
	/// Largest height allowed.
	/// </summary>
	public int maximumHeight = 1536;
}
