// Stands in for the Unity engine: its objects, components and scripts, with no physics or rendering.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Anything the engine keeps: it tests false once destroyed.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		static readonly List<GameObject> doomed = new List<GameObject>();

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		// Clones an object with its children and components; a field that points inside the
		// original points at the clone's own part.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Clone(null, copies);
			foreach(Object part in copies.Values)
			{
				for(Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach(FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						Object value = field.GetValue(part) as Object;
						if(value != null && copies.ContainsKey(value))
							field.SetValue(part, copies[value]);
					}
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			doomed.Add((GameObject)obj);
		}

		internal static void DestroyDoomed()
		{
			foreach(GameObject obj in doomed)
				obj.Remove();
			doomed.Clear();
		}

		internal Object Copy()
		{
			return (Object)MemberwiseClone();
		}
	}

	/// <summary>
	/// Scene object: a transform and the components added to it.
	/// </summary>
	public class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";
		// A prefab is an asset outside the scene: it gets no events and no tag search.
		public bool isPrefab;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			all.Add(this);
		}

		public Transform transform { get; private set; }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.FirstOrDefault(part => part is T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		Component AddComponent(Type type)
		{
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if(!components.Any(required.type.IsInstanceOfType))
					AddComponent(required.type);
			}
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			// The engine's serializer starts public arrays empty, never null.
			foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if(field.FieldType.IsArray && field.GetValue(part) == null)
					field.SetValue(part, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			}
			components.Add(part);
			return part;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Call(methodName, value);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene().Where(obj => obj.tag == tag).ToArray();
		}

		// The active objects of the scene, prefabs left out.
		internal static List<GameObject> Scene()
		{
			return all.Where(obj => obj.activeInHierarchy && !obj.transform.root.gameObject.isPrefab).ToList();
		}

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			copy.transform.Attach(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach(Component part in components.Skip(1))
			{
				Component clone = (Component)part.Copy();
				clone.Cloned();
				copy.components.Add(clone);
				copies[part] = clone;
			}
			foreach(Transform child in transform.children)
				child.gameObject.Clone(copy.transform, copies);
			return copy;
		}

		internal void Remove()
		{
			destroyed = true;
			all.Remove(this);
			foreach(Component part in components)
				part.destroyed = true;
			foreach(Transform child in transform.children)
				child.gameObject.Remove();
		}
	}

	/// <summary>
	/// Part of a GameObject, with the engine's shortcuts to its siblings.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		// A clone starts afresh where this part keeps state of its own.
		internal virtual void Cloned()
		{
		}
	}

	/// <summary>
	/// Script: the engine calls its event methods by name, private or not, on the most derived
	/// class that declares them.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		internal override void Cloned()
		{
			started = false;
		}

		internal void Call(string methodName, params object[] args)
		{
			for(Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(method != null)
				{
					method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args.Take(method.GetParameters().Length).ToArray(), null);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Names a component that AddComponent adds first when the object lacks it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;

		public RequireComponent(Type type)
		{
			this.type = type;
		}
	}
}
