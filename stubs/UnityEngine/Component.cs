// Stand-in for UnityEngine.Component: a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, onEnabled;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		/// <summary>
		/// A missing receiver is skipped silently here; Unity logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}
}
