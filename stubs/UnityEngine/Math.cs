// Stand-in for Unity's math types (not Unity): only what the game's scripts use.
namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		// Equal when closer than 1e-5, as in Unity.
		public static bool operator == (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		/// <summary>
		/// Every vector hashes to 0 here; Unity hashes the components.
		/// </summary>
		public override int GetHashCode () { return 0; }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
		}
	}

	public struct Quaternion {
		/// <summary>
		/// The angles are ignored and the default value is returned, where Unity builds the
		/// rotation.
		/// </summary>
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion(); }
	}

	public struct Rect { }

	public static class Mathf {
		public static float Abs (float f) { return System.Math.Abs(f); }
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Transform transform;
	}
}
