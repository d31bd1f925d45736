using UnityEngine;

public class BlockParticle : MonoBehaviour {

	/// <summary>
	/// パーティクル
	/// </summary>
	public ParticleSystem particle;

	/// <summary>
	/// 削除するか
	/// </summary>
	public bool isDestroy;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		this.particle = this.gameObject.GetComponent<ParticleSystem>();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(this.particle == null) {
			return ;
		}
		// On the first frame the particle plays, it moves up to the grandparent so it outlives the
		// destroyed block. It removes itself after playback stops.
		if(this.particle.isPlaying && !this.isDestroy) {
			this.isDestroy = true;
			this.gameObject.transform.parent = this.gameObject.transform.parent.parent;
		} else if(!this.particle.isPlaying && this.isDestroy) {
			this.isDestroy = false;
			Utility.Destroy(this.gameObject);
		}
	}
}
