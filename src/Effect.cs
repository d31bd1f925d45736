/*
 * Picks a sprite for a combo count from an ascending list of combo thresholds, then pops the
 * effect in: the object scales from zero to one with iTween over TIME, and the colour tween is
 * switched off until that scale-up finishes. FinishScale runs last and turns the colour tween back
 * on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Effect : MonoBehaviour {

	/// <summary>
	/// エフェクトを表示する時間
	/// </summary>
	public const float TIME = 1f;
	/// <summary>
	/// エフェクトの遅延
	/// </summary>
	public const float DELAY = 1f;


	/// <summary>
	/// エフェクトのレベルリスト
	/// </summary>
	public List<EffectLevel> effectLevel;
	/// <summary>
	/// エフェクトのレベル
	/// </summary>
	[System.Serializable]
	public class EffectLevel {
		public int combo;
		public string spriteName;
	}

	/// <summary>
	/// スプライト
	/// </summary>
	public UISprite sprite;

	/// <summary>
	/// tweencolor
	/// </summary>
	public TweenColor color;

	/// <summary>
	/// エフェクトのスプライトを設定して再生する。
	/// </summary>
	/// <param name='combo'>
	/// コンボ数
	/// </param>
	public void TweenEffect(int combo) {
		if(this.effectLevel == null || this.effectLevel.Count <= 0) {
			return ;
		}
		// Combos below the first threshold show nothing.
		if(this.effectLevel[0].combo > combo) {
			return ;
		}
		if(this.sprite == null) {
			return ;
		}
		// Walks neighbouring threshold pairs to find the band that holds the combo. With
		// thresholds 3, 5 and 10, a combo of 7 matches index 1 (5 ≤ 7 < 10); a combo of 12 matches
		// only on the last pair, index 1, and then takes entry 2.
		for(int index = 0; index < this.effectLevel.Count - 1; index++) {
			if(this.effectLevel[index] != null && this.effectLevel[index + 1] != null) {
				if(this.effectLevel[index].combo <= combo && combo < this.effectLevel[index + 1].combo
				   || index == this.effectLevel.Count - 2 && this.effectLevel[index + 1].combo <= combo) {
					if(this.sprite != null) {
						this.color.Reset();
						this.color.enabled = false;
						// Past the last threshold the last entry is the one chosen.
						this.sprite.spriteName = this.effectLevel[this.effectLevel[index + 1].combo <= combo ? index + 1 : index].spriteName;
						// Sizes the sprite to its pixel size, which is its UV rectangle times its
						// texture size.
						this.sprite.gameObject.transform.localScale = new Vector3(
							this.sprite.outerUV.width * this.sprite.mainTexture.width,
						    this.sprite.outerUV.height * this.sprite.mainTexture.height,
						    this.sprite.gameObject.transform.localScale.z);
						this.sprite.alpha = 1f;
						this.gameObject.transform.localScale = Vector3.zero;
						Hashtable table = new Hashtable();
						table.Add("x", 1);
						table.Add("y", 1);
						table.Add("z", 1);
						table.Add("time", TIME);
						table.Add("islocal", true);
						// iTween calls this method on the object by name when the scale ends, so
						// the string must match FinishScale.
						table.Add("oncomplete", "FinishScale");
						iTween.ScaleTo(this.gameObject, table);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// iTweenのエフェクト終了後に呼び出される。
	/// </summary>
	private void FinishScale() {
		if(this.color == null) {
			return ;
		}
		this.color.enabled = true;
	}
}
