using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Helpers shared by the game scripts for copying, removing and laying out objects.
/// </summary>
public static class Utility {

	/// <summary>
	/// Distance between two rows laid out by SetVerticalSort; one ranking row fits in it.
	/// </summary>
	public const float ROW_HEIGHT = 60f;

	/// <summary>
	/// A copy under the original's parent with its local position and scale, inactive if the
	/// original is.
	/// </summary>
	public static GameObject CopyGameObject(GameObject original) {
		if(original == null) {
			return null;
		}

		GameObject copy = Object.Instantiate(original);
		copy.transform.parent = original.transform.parent;
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localScale = original.transform.localScale;
		copy.SetActive(original.activeSelf);
		return copy;
	}

	/// <summary>
	/// Destroys the object at the end of the frame.
	/// </summary>
	public static void Destroy(GameObject target) {
		if(target == null) {
			return;
		}
		Object.Destroy(target);
	}

	/// <summary>
	/// A copy of the vector.
	/// </summary>
	public static Vector3 NewVector3(Vector3 vector) {
		return new Vector3(vector.x, vector.y, vector.z);
	}

	/// <summary>
	/// Destroys every object in the list and returns it empty; a new list when null.
	/// </summary>
	public static List<GameObject> ListClean(List<GameObject> list) {
		if(list == null) {
			return new List<GameObject>();
		}

		for(int i = 0; i < list.Count; i++) {
			Destroy(list[i]);
		}
		list.Clear();
		return list;
	}

	/// <summary>
	/// Lays the parent's active children out top-down in their present vertical order, ROW_HEIGHT
	/// apart, starting at the highest one; equal heights keep the children's order.
	/// </summary>
	public static void SetVerticalSort(GameObject parent) {
		if(parent == null) {
			return;
		}

		List<Transform> children = new List<Transform>();
		for(int i = 0; i < parent.transform.childCount; i++) {
			Transform child = parent.transform.GetChild(i);
			if(child != null && child.gameObject.activeSelf) {
				children.Add(child);
			}
		}
		if(children.Count <= 0) {
			return;
		}

		children = children.OrderByDescending(child => child.localPosition.y).ToList();
		float top = children[0].localPosition.y;
		for(int i = 0; i < children.Count; i++) {
			Vector3 position = children[i].localPosition;
			children[i].localPosition = new Vector3(position.x, top - ROW_HEIGHT * i, position.z);
		}
	}

	/// <summary>
	/// The strings joined in order.
	/// </summary>
	public static string StringUnion(string[] array) {
		if(array == null) {
			return string.Empty;
		}
		return string.Concat(array);
	}

	/// <summary>
	/// A new array one longer than the given one, with item at index.
	/// </summary>
	public static T[] InsertCollection<T>(int index, T item, T[] array) {
		if(array == null) {
			array = new T[0];
		}

		T[] result = new T[array.Length + 1];
		System.Array.Copy(array, 0, result, 0, index);
		result[index] = item;
		System.Array.Copy(array, index, result, index + 1, array.Length - index);
		return result;
	}
}
