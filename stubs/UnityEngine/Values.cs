// Stand-in for Unity's engine (UnityEngine): the value types and enums that the game uses.
namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}
	}

	public struct Quaternion {

		/// <summary>
		/// Here the struct has no components at all, unlike Unity's, whose identity is (0, 0, 0,
		/// 1).
		/// </summary>
		public static readonly Quaternion identity = new Quaternion ();
	}

	public struct Touch {

		public Vector2 position;

		public TouchPhase phase;
	}

	public enum TouchPhase { Began }

	public enum KeyCode { Escape }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
