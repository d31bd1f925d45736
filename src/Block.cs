using UnityEngine;
using System.Collections;

public class Block : MonoBehaviour {


	
	/// <summary>
	/// ブロックのサイズ
	/// </summary>
	public readonly Vector2 SIZE = new Vector2(128f, 128f);

	/// <summary>
	/// ブロックを横にずらす時間
	/// </summary>
	public const float TIME = 0.5f;
	/// <summary>
	/// ブロックを横にずらす距離
	/// </summary>
	public const float DISTANCE = 0.1f;

	/// <summary>
	/// スプライト
	/// </summary>
	public UISprite sprite;

	/// <summary>
	/// モード
	/// </summary>
	public Mode mode;
	/// <summary>
	/// モード
	/// </summary>
	public enum Mode {
		/// <summary>
		/// なにもなし
		/// </summary>
		None,
		/// <summary>
		/// 通常
		/// </summary>
		Normal,
		/// <summary>
		/// 選択
		/// </summary>
		Select,
		/// <summary>
		/// 破壊エフェクト
		/// </summary>
		DestroyEffect,
		/// <summary>
		/// 破壊
		/// </summary>
		Destroy,
		/// <summary>
		/// 落下
		/// </summary>
		Fall,
		/// <summary>
		/// 落下エフェクト
		/// </summary>
		FallEffect,
		/// <summary>
		/// 横にずらす
		/// </summary>
		Pack,
		/// <summary>
		/// 横にずらすエフェクト
		/// </summary>
		PackEffect,
		/// <summary>
		/// 透明
		/// </summary>
		Invisible,
	}
	
	/// <summary>
	/// ブロックの種類
	/// </summary>
	public Type type;
	/// <summary>
	/// ブロックの種類
	/// </summary>
	public enum Type {
		/// <summary>
		/// なし
		/// </summary>
		None,
		/// <summary>
		/// ダイヤ
		/// </summary>
		Diamond,
		/// <summary>
		/// ハート
		/// </summary>
		Heart,
		/// <summary>
		/// サークル
		/// </summary>
		Circle,
		/// <summary>
		/// スクエア
		/// </summary>
		Square,
		/// <summary>
		/// スター
		/// </summary>
		Star,
	}

	/// <summary>
	/// 破壊されるか
	/// </summary>
	public bool isDestroy;


	/// <summary>
	/// 動かすことができる位置
	/// </summary>
	public Vector3 movePosition;

	/// <summary>
	/// パーティクル
	/// </summary>
	public ParticleSystem particle;

	/// <summary>
	/// テーブル
	/// </summary>
	public Hashtable table;

	// Update is called once per frame
	void Update () {
		// Destroy, Fall and Pack do nothing per frame; a block in those modes waits until
		// Destroy(), Fall() or Pack() is called on it.
		if(this.mode == Mode.None) {
			this.None();
		} else if (this.mode == Mode.Normal) {
			this.Normal();
		} else if (this.mode == Mode.Select) {
			this.Select();
		} else if (this.mode == Mode.Destroy) {
		} else if (this.mode == Mode.Fall) {
		} else if (this.mode == Mode.DestroyEffect) {
			this.DestroyEffect();
		} else if (this.mode == Mode.FallEffect) {
			this.FallEffect();
		} else if (this.mode == Mode.PackEffect) {
			this.PackEffect();
		} else if (this.mode == Mode.Pack) {
		} else if (this.mode == Mode.Invisible) {
			this.Invisible();
		}
	}


	/// <summary>
	/// モード処理 None
	/// </summary>
	private void None () {
	}

	/// <summary>
	/// モード処理 Normal
	/// </summary>
	private void Normal () {
	}

	/// <summary>
	/// モード処理 Select
	/// </summary>
	private void Select () {
	}

	/// <summary>
	/// モード処理 DestroyEffect
	/// </summary>
	private void DestroyEffect () {
		// Playing the particle before the state change lets the effect start while the block still
		// exists; the next frame leaves the block waiting in Destroy mode.
		if(this.particle != null) {
			if(!this.particle.isPlaying) {
				this.particle.Play();
			}
		}
		this.mode = Mode.Destroy;
	}

	/// <summary>
	/// モード処理 Destroy
	/// </summary>
	public void Destroy () {
		// Only blocks flagged by the chain search or by Destroy(bool) are removed. The rest move
		// on to FallEffect so they can drop into the gaps.
		if(this.isDestroy) {
			Utility.Destroy(this.gameObject);
		}
		this.mode = Mode.FallEffect;
	}

	/// <summary>
	/// モード処理 FallEffect
	/// </summary>
	private void FallEffect () {
		// Gravity moves the block. The fall ends once it reaches or passes the target height, and
		// then it snaps exactly onto movePosition.
		if(!this.gameObject.rigidbody.useGravity) {
			this.gameObject.rigidbody.useGravity = true;
		}
		if(this.movePosition.y >= this.gameObject.transform.localPosition.y) {
			this.mode = Mode.Fall;
			this.gameObject.rigidbody.useGravity = false;
			this.gameObject.rigidbody.velocity = Vector3.zero;
			this.gameObject.transform.localPosition = Utility.NewVector3(this.movePosition);
		}
	}

	/// <summary>
	/// モード処理 Fall
	/// </summary>
	public void Fall () {
		// Vector3.zero means "no pending target", so a target at the exact local origin is never
		// applied.
		if(this.movePosition != Vector3.zero) {
			this.gameObject.rigidbody.velocity = Vector3.zero;
			this.gameObject.transform.localPosition = Utility.NewVector3(this.movePosition);
			this.movePosition = Vector3.zero;
		}
	}

	/// <summary>
	/// モード処理 PackEffect
	/// </summary>
	private void PackEffect () {
		// A non-null table marks a tween already in flight, so the tween starts only once even
		// though Update calls this every frame.
		if(this.table == null) {
			this.table = new Hashtable();
			this.table.Add("x", this.movePosition.x);
			this.table.Add("time", TIME);
			this.table.Add("islocal", true);
			// iTween calls FinishPackEffect by name on this GameObject, so renaming that method
			// breaks the callback.
			this.table.Add("oncomplete", "FinishPackEffect");
			iTween.MoveTo(this.gameObject, this.table);
		}
	}

	/// <summary>
	/// モード処理 FinishPackEffect
	/// </summary>
	public void FinishPackEffect () {
		this.mode = Mode.Pack;
		// Clearing the table allows a later PackEffect to start a new tween.
		this.table = null;
		// Snapping after the tween removes any leftover offset from the interpolation.
		this.gameObject.transform.localPosition = Utility.NewVector3(this.movePosition);
	}

	/// <summary>
	/// モード処理 Pack
	/// </summary>
	public void Pack () {
		if(this.movePosition != Vector3.zero) {
			this.gameObject.transform.localPosition = Utility.NewVector3(this.movePosition);
			this.movePosition = Vector3.zero;
		}
	}

	/// <summary>
	/// モード処理 Invisible
	/// </summary>
	private void Invisible () {
	}

	/// <summary>
	/// ブロックのサイズを変える。
	/// </summary>
	/// <param name='size'>
	/// サイズ。
	/// </param>
	public void Resize (Vector2 size) {
		if(this.sprite == null) {
			return ;
		}
		// The sprite's scale is divided by SIZE and multiplied by the current parent scale before
		// the parent is rescaled. For example, with parent scale 1 and SIZE 128, a sprite scale of
		// 128 becomes 1. Setting the parent to 64 then gives an effective size of 64.
		this.sprite.gameObject.transform.localScale = new Vector3(
			this.sprite.gameObject.transform.localScale.x * this.gameObject.transform.localScale.x / this.SIZE.x,
		    this.sprite.gameObject.transform.localScale.y * this.gameObject.transform.localScale.y / this.SIZE.y,
		    this.sprite.gameObject.transform.localScale.z);
		this.gameObject.transform.localScale = new Vector3(size.x, size.y, this.gameObject.transform.localScale.z);
	}

	/// <summary>
	/// ブロックを破壊する。
	/// </summary>
	public void Destroy (bool force) {
		this.isDestroy = true;
		// A forced destroy removes the block at once. Otherwise the block waits in Destroy mode
		// for Destroy() so its effects can finish first.
		if(force) {
			Utility.Destroy(this.gameObject);
		} else {
			this.mode = Mode.Destroy;
		}
	}
}
