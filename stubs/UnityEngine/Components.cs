// Stand-in for the game engine's built-in components and assets: Rigidbody, ParticleSystem, BoxCollider, MeshRenderer, GUIText, Material, Texture, AssetBundle.
namespace UnityEngine {
	/// <summary>
	/// With useGravity, velocity grows by gravity and moves the object each frame.
	/// </summary>
	public class Rigidbody : Component {
		public static readonly Vector3 gravity = new Vector3( 0, -9.81f, 0 );

		public bool useGravity;
		public Vector3 velocity;

		internal void Step( float deltaTime ) {
			if( useGravity ) {
				velocity = velocity + gravity * deltaTime;
			}
			transform.position = transform.position + velocity * deltaTime;
		}
	}

	/// <summary>
	/// Plays for its duration; there is nothing to draw.
	/// </summary>
	public class ParticleSystem : Component {
		public float duration = 1f;
		internal float remaining;

		public bool isPlaying {
			get { return remaining > 0; }
		}

		public void Play() {
			remaining = duration;
		}
	}

	public class BoxCollider : Behaviour {
	}

	public class GUIText : Behaviour {
		public string text;
	}

	/// <summary>
	/// A blank placeholder: no art exists here.
	/// </summary>
	public class Texture : Object {
		public int width = 1;
		public int height = 1;
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class MeshRenderer : Component {
		public Material material = new Material();
	}

	public class TextAsset : Object {
		public byte[] bytes;
	}

	public class AssetBundle : Object {
		public Object mainAsset;
	}
}
