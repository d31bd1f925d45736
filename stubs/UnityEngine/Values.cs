// Stand-in for the game engine's value types: Vector2, Vector3, Color, Rect and Random.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2( float x, float y ) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z ) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 down { get { return new Vector3( 0, -1, 0 ); } }

		public static Vector3 Scale( Vector3 a, Vector3 b ) {
			return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z );
		}

		/// <summary>
		/// Unlike Unity's Vector3.Lerp, which clamps t to 0..1, this stub does not clamp t, so a t
		/// outside that range extrapolates past a or b.
		/// </summary>
		public static Vector3 Lerp( Vector3 a, Vector3 b, float t ) {
			return a + ( b - a ) * t;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }
		/// <summary>
		/// This stub compares the components exactly, unlike Unity's ==, which also treats two
		/// vectors a tiny distance apart as equal.
		/// </summary>
		public static bool operator ==( Vector3 a, Vector3 b ) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=( Vector3 a, Vector3 b ) { return !( a == b ); }

		public override bool Equals( object other ) {
			return other is Vector3 && this == ( Vector3 )other;
		}

		public override int GetHashCode() {
			return HashCode.Combine( x, y, z );
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float r, float g, float b, float a ) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static Color Lerp( Color a, Color b, float t ) {
			t = Math.Clamp( t, 0f, 1f );
			return new Color( a.r + ( b.r - a.r ) * t, a.g + ( b.g - a.g ) * t, a.b + ( b.b - a.b ) * t, a.a + ( b.a - a.a ) * t );
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect( float x, float y, float width, float height ) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range( int min, int max ) {
			return max <= min ? min : random.Next( min, max );
		}

		public static float Range( float min, float max ) {
			return min + ( float )random.NextDouble() * ( max - min );
		}
	}
}
