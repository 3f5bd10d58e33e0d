// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Marks a non-public field that Instantiate copies, as Unity's serializer does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>
		/// A destroyed object compares equal to null, as in Unity.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Scene.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Scene.Clone(original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		/// <summary>
		/// The object goes at the end of the frame once the delay, in game time, has passed.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) Scene.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}

		/// <summary>
		/// Only components of active objects in the live scene are found, not prefabs.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Scene.objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) return go;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isPrefab;
		internal bool keptOnLoad;
		readonly Transform transformComponent;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transformComponent = new Transform();
			Attach(transformComponent);
			Scene.objects.Add(this);
		}

		public Transform transform { get { return transformComponent; } }

		public bool activeSelf { get { return activeSelfValue; } }

		public bool activeInHierarchy
		{
			get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Prefabs, and everything under them, neither wake nor update.
		/// </summary>
		internal bool IsLive { get { return !destroyed && !transform.root.gameObject.isPrefab; } }

		internal void Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			if (wasActive != activeInHierarchy) Scene.ActivityChanged(this, !wasActive);
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// On an active object of the live scene, the new component wakes at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			if (!Scene.building && IsLive && activeInHierarchy) Scene.Wake(component);
			return component;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		/// <summary>
		/// Looks at this object, then depth first at its active children.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T found = owner.GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
			{
				if (!child.gameObject.activeSelf) continue;
				found = child.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}
	}

	/// <summary>
	/// Positions compose with the parent's position and scale; rotation is kept per object.
	/// </summary>
	public sealed class Transform : Component
	{
		Vector3 local;
		Vector3 scale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Quaternion rotation = Quaternion.identity;

		public Vector3 localPosition { get { return local; } set { local = value; } }

		public Vector3 localScale { get { return scale; } set { scale = value; } }

		public Vector3 lossyScale { get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? local : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local); }
			set
			{
				if (parentTransform == null)
				{
					local = value;
					return;
				}
				Vector3 s = parentTransform.lossyScale;
				Vector3 d = value - parentTransform.position;
				local = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		/// <summary>
		/// Setting the parent keeps the world position, as Unity does.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void Translate(float x, float y, float z) { position += new Vector3(x, y, z); }

		public void Translate(Vector3 translation) { position += translation; }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool enabledValue = true;

		/// <summary>
		/// Calls OnEnable or OnDisable on a woken script of an active object when the value changes.
		/// </summary>
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				MonoBehaviour script = this as MonoBehaviour;
				if (script != null && script.awoken && !destroyed && owner.IsLive && owner.activeInHierarchy)
				{
					Scene.Call(script, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		/// <summary>
		/// Runs the routine at once up to its first yield, then once a frame as its yields allow.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(routine, this);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in coroutines) coroutine.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}
	}
}
