using UnityEngine;

/// <summary>
/// ランキングインデックス.
/// </summary>
public class RankingIndex : MonoBehaviour {
	
	#region declaration variable
	/// <summary>
	/// 名前.
	/// </summary>
	public UILabel name;
	
	/// <summary>
	/// ポイント.
	/// </summary>
	public UILabel point;
	
	/// <summary>
	/// 順位.
	/// </summary>
	public UILabel number;

	/// <summary>
	/// 日付.
	/// </summary>
	public UILabel date;

	/// <summary>
	/// 国.
	/// </summary>
	public UILabel country;

	/// <summary>
	/// 旗.
	/// </summary>
	public UISprite flag;
	#endregion
}
