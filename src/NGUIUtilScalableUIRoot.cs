/*
 * Keeps an NGUI UIRoot at a fixed manual height that grows when the screen is narrower than
 * manualWidth:manualHeight. It rewrites the root's settings every frame, in edit mode as well.
 */
using UnityEngine;

/// <summary>
/// NGUIのUIRootで解像度を合わせると、広いディスプレイやタブレットで縦が短くなる問題を解決したクラス。
/// もしアスペクト比が指定起動以上の場合は、高さを伸ばす。
/// </summary>
[ExecuteInEditMode]
public class NGUIUtilScalableUIRoot : MonoBehaviour {
	private UIRoot uiRoot_;

	// 基本、ここの数値はUIRootの設定より優先される。最低の解像度。
	public int manualWidth	= 480;
	public int manualHeight	= 800;

	void Awake() {
		this.uiRoot_ = this.GetComponent<UIRoot>();
	}

	void Update() {
		if (!this.uiRoot_ || this.manualWidth <= 0 || this.manualHeight <= 0 || Screen.width <= 0) {
			return;
		}
		var height = (float)this.manualHeight;
		// 横持ち時のアスペクト比(スクリーンサイズが0のときがあるのでゼロ除算に注意)
		var landscapeAspect = this.manualWidth * (float)Screen.height / (this.manualHeight * (float)Screen.width);
		// 比率を設定値よりも上げたいときは
		if (landscapeAspect > 1.0f) {
			height *= landscapeAspect;
		}

		// Automatic mode is turned off so that the manual height takes effect.
		if (this.uiRoot_.automatic) {
			this.uiRoot_.automatic = false;
		}
		// 整数にしてスナップ
		if (this.uiRoot_.manualHeight != height) {
			this.uiRoot_.manualHeight = (int)System.Math.Round(height, 0, System.MidpointRounding.AwayFromZero);
		}

		// minimumHeightとmaximumHeightは別ファイルでオーバーライドしても変わらないことあり。
		if (this.uiRoot_.minimumHeight > 1) {
			this.uiRoot_.minimumHeight = 1;
		}
		if (this.uiRoot_.maximumHeight < int.MaxValue) {
			this.uiRoot_.maximumHeight = int.MaxValue;
		}
	}
}
