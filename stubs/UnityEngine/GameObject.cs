// Stand-in for Unity's engine (UnityEngine): Object and GameObject, with the scene that they live in. Not the engine:
// only the members that the game calls, and what the start needs to build and play the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {

		public string name;

		internal bool destroyed;

		// False for null and for what is destroyed, as in Unity.
		public static implicit operator bool (Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		// Clones a prefab's hierarchy and its components' field values into the scene.
		public static Object Instantiate (Object original)
		{
			GameObject source = (GameObject)original;
			return GameObject.Clone (source, null, source.name + "(Clone)");
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = (GameObject)Instantiate (original);
			copy.transform.position = position;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj)
		{
			Application.destroyQueue.Add (obj as GameObject);
		}

		public static Object[] FindObjectsOfType (Type type)
		{
			return GameObject.scene.FindAll (go => go.activeInHierarchy && type.IsInstanceOfType (go)).ToArray ();
		}
	}

	public class GameObject : Object {

		// Every object of the scene, at any depth, in the order of creation. Prefabs are not in it.
		internal static List<GameObject> scene = new List<GameObject> ();

		internal List<Component> components = new List<Component> ();

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; }

		public GameObject gameObject { get { return this; } }

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			if (inScene)
				scene.Add (this);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		internal Component AddComponent (Type type)
		{
			Component component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}

		public static GameObject Find (string name)
		{
			return scene.Find (go => go.name == name && go.activeInHierarchy);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		// Calls the method, whatever its visibility, on each component; one without a parameter is called without value.
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component component in components.ToArray ())
				received |= component.Call (methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log ("SendMessage " + methodName + " has no receiver");
		}

		public void SendMessage (string methodName, SendMessageOptions options)
		{
			SendMessage (methodName, null, options);
		}

		internal static GameObject Clone (GameObject source, Transform parent, string name)
		{
			GameObject copy = new GameObject (name);
			copy.activeSelf = source.activeSelf;
			copy.transform.position = source.transform.position;
			copy.transform.parent = parent;
			foreach (Component component in source.components)
				if (!(component is Transform))
					copy.components.Add (component.CopyTo (copy));
			foreach (Transform child in source.transform.children)
				Clone (child.gameObject, copy.transform, child.gameObject.name);
			return copy;
		}

		// Destroys the object and its children, sending OnDestroy to their components.
		internal static void DestroyNow (GameObject go)
		{
			if (!go)
				return;
			foreach (Transform child in go.transform.children.ToArray ())
				DestroyNow (child.gameObject);
			foreach (Component component in go.components) {
				component.Call ("OnDestroy", null);
				component.destroyed = true;
			}
			go.destroyed = true;
			scene.Remove (go);
		}
	}
}
