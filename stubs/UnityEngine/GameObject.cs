// Stand-in for UnityEngine.GameObject: a named, tagged object with components and a transform. A root made with Host.Prefab is an asset outside the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		/// <summary>
		/// This stub accepts any string as a tag, unlike Unity, which throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal bool prefab;
		internal List<Component> components = new List<Component>();

		public Transform transform { get; internal set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			transform.go = this;
			this.components.Add(transform);
			Host.objects.Add(this);
			foreach (Type t in components) {
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
			}
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Host.Activate(this);
			if (was && !activeInHierarchy) Host.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (Host.InScene(this) && activeInHierarchy) Host.Wake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (!c.destroyed && c is T t) return t;
			}
			return default(T);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null && t.gameObject.activeInHierarchy) return found;
			}
			return default(T);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		/// <summary>Calls the named method, with the value if it takes one, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method missing on every component is skipped without a word in this stub, unlike
			// Unity, whose default RequireReceiver option logs an error.
			foreach (Component c in components.ToArray()) {
				if (!c.destroyed) Host.Send(c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Host.ActiveSceneObjects()) {
				if (go.name == name) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.ActiveSceneObjects().FindAll(go => go.tag == tag).ToArray();
		}
	}
}
