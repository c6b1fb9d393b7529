// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour): only the members that the game's scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Destruction takes effect at once here, and no OnDestroy is sent, unlike Unity, which
		/// delays destruction until after the current frame's Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform)
				{
					Destroy(child.gameObject);
				}
				foreach (Component component in go.components)
				{
					component.destroyed = true;
				}
				Engine.objects.Remove(go);
			}
			obj.destroyed = true;
		}

		// A kept object survives scene loads; on a component it keeps the component's GameObject.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.kept = true;
		}

		// As in the engine, a destroyed object compares equal to null.
		private static bool Dead(Object o)
		{
			return o is null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !Dead(o);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		private bool _active = true;

		public string tag = "Untagged";

		public Transform transform { get; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		public bool activeSelf
		{
			get { return _active; }
		}

		internal bool activeInHierarchy
		{
			get { return _active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		// What becomes visible is printed, as the screen would show it.
		public void SetActive(bool value)
		{
			// Only the flag changes here; no OnEnable or OnDisable is sent, unlike Unity.
			if (value && !_active)
			{
				Console.WriteLine("[show] " + name);
			}
			_active = value;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}

		public T GetComponent<T>()
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform)
			{
				if (found != null)
				{
					break;
				}
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			Engine.Added(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	// Enumerating a Transform yields its direct children, inactive ones included.
	public sealed class Transform : Component, IEnumerable
	{
		private readonly List<Transform> _children = new List<Transform>();
		private Transform _parent;

		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return _parent; }
			set
			{
				_parent?._children.Remove(this);
				_parent = value;
				_parent?._children.Add(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return _children.ToArray().GetEnumerator();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		/// <summary>
		/// The load type is ignored in this stub: Engine.Boot runs every such method before the
		/// first scene loads, unlike Unity, which runs AfterSceneLoad methods after it.
		/// </summary>
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType)
		{
		}
	}

	public enum RuntimeInitializeLoadType
	{
		AfterSceneLoad,
		BeforeSceneLoad
	}
}
