// Stand-in for Unity's engine (UnityEngine): Component and the component classes that the game uses. Not the engine:
// no rendering or sound, only the members that the game calls.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage (methodName, value, options);
		}

		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			return copy;
		}

		internal bool Call (string methodName, object value)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] args = method.GetParameters ().Length == 0 ? null : new object[] { value };
			method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {

		internal bool started;
	}

	public class Transform : Component {

		public Vector3 position;

		internal List<Transform> children = new List<Transform> ();

		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Transform Find (string childName)
		{
			// Only a direct child with that exact name matches here; Unity's Find also takes a
			// slash-separated path.
			return children.Find (child => child.gameObject.name == childName);
		}
	}

	public class AudioSource : Behaviour {

		public bool mute;
	}

	public class Camera : Behaviour {

		/// <summary>
		/// Any active object with a Camera serves here, unlike Unity, where main is the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in GameObject.scene)
					if (go.activeInHierarchy && go.GetComponent<Camera> ())
						return go.GetComponent<Camera> ();
				return null;
			}
		}

		// Screen and world coincide here.
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			return position;
		}
	}
}
