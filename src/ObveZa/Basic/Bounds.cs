/*
 * Holds two mutable static values shared app-wide: a Vector3 and a Rect.
 */
using UnityEngine;

namespace ObveZa.Basic {
	public static class Bounds {
		public static Vector3		temporaryBounds;

	}

	public static class Rect {
		/// <summary>
		/// Fully qualified because the enclosing Rect class hides UnityEngine.Rect here.
		/// </summary>
		public static UnityEngine.Rect temporary;
	}
}
