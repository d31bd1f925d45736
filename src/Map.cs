using System;
using UnityEngine;

/// <summary>
/// Map.
/// </summary>
[System.Serializable]
public class Map {
	
	#region declaration variable
	/// <summary>
	///タイプ.
	/// </summary>
	public Block.Type type;
	
	/// <summary>
	/// ブロック.
	/// </summary>
	public Block block;
	
	/// <summary>
	/// 位置情報.
	/// </summary>
	public Vector2 position;
	#endregion
	
	/// <summary>
	/// データーをコピーする.
	/// </summary>
	public Map Copy() {
		// A shallow copy: the new Map points to the same Block object.
		return new Map() {
			type = this.type,
			block = this.block,
			position = this.position,
		};
	}
}
