// Stand-in for the Unity engine: the live scene, the scripts' lifecycle messages, Instantiate,
// Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		internal static bool building;
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>
		/// Like Unity, finds the message on the most derived class first, public or not.
		/// </summary>
		static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo method;
			if (methods.TryGetValue(key, out method)) return method;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				// Only methods that take no parameters are matched here, whereas Unity also
				// delivers messages that take an argument, such as OnCollisionEnter with its
				// Collision.
				method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) break;
			}
			methods[key] = method;
			return method;
		}

		internal static bool Call(MonoBehaviour script, string name)
		{
			MethodInfo method = Find(script.GetType(), name);
			if (method == null) return false;
			try
			{
				object result = method.Invoke(script, null);
				if (result is IEnumerator) script.StartCoroutine((IEnumerator)result);
			}
			catch (TargetInvocationException ex)
			{
				HeadlessPlayer.ReportException(ex.InnerException);
			}
			return true;
		}

		/// <summary>
		/// Calls the method on every script of the object; an animation event warns when none has it.
		/// </summary>
		internal static void SendMessage(GameObject target, string name, bool requireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
			{
				if (!script.destroyed) received |= Call(script, name);
			}
			if (!received && requireReceiver) Debug.LogWarning("No receiver for " + name + " on " + target.name);
		}

		/// <summary>
		/// Awake once, even when disabled; then OnEnable when enabled.
		/// </summary>
		internal static void Wake(Component component)
		{
			MonoBehaviour script = component as MonoBehaviour;
			if (script == null) return;
			if (!script.awoken)
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			if (script.enabled && !script.destroyed && script.gameObject.activeInHierarchy) Call(script, "OnEnable");
		}

		static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToArray())
			{
				if (!child.gameObject.activeSelf) continue;
				foreach (GameObject go in Subtree(child.gameObject)) yield return go;
			}
		}

		internal static void ActivityChanged(GameObject root, bool nowActive)
		{
			if (building || !root.IsLive) return;
			foreach (GameObject go in Subtree(root).ToArray())
			{
				foreach (Component component in go.components.ToArray())
				{
					if (nowActive)
					{
						Wake(component);
						continue;
					}
					MonoBehaviour script = component as MonoBehaviour;
					if (script == null || !script.awoken) continue;
					if (script.enabled) Call(script, "OnDisable");
					script.StopAllCoroutines();
				}
			}
		}

		/// <summary>
		/// Wakes every active object of the live scene, as a freshly loaded scene does.
		/// </summary>
		internal static void WakeAll()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				foreach (Component component in go.components.ToArray()) Wake(component);
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			GameObject go = target as GameObject;
			if (go == null)
			{
				Component component = target as Component;
				if (component == null)
				{
					// An asset such as a sprite only stops being usable.
					target.destroyed = true;
					return;
				}
				if (component.gameObject.activeInHierarchy && component is MonoBehaviour && ((MonoBehaviour)component).awoken && ((MonoBehaviour)component).enabled)
				{
					Call((MonoBehaviour)component, "OnDisable");
				}
				Release(component);
				component.gameObject.components.Remove(component);
				return;
			}
			if (go.IsLive && go.activeInHierarchy) ActivityChanged(go, false);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}

		/// <summary>
		/// No OnDestroy message is sent when a script is released here, whereas Unity calls
		/// OnDestroy on each awoken script it destroys.
		/// </summary>
		static void Release(Component component)
		{
			component.destroyed = true;
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null)
			{
				script.StopAllCoroutines();
				script.invokes.Clear();
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component component in go.components) Release(component);
			foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}

		internal static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToArray())
			{
				if (pending.Value > Time.now) continue;
				pendingDestroys.Remove(pending);
				DestroyNow(pending.Key);
			}
		}

		/// <summary>
		/// Destroys every object not kept by DontDestroyOnLoad.
		/// </summary>
		internal static void Unload()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			}
			pendingDestroys.RemoveAll(p => p.Key.destroyed);
		}

		/// <summary>
		/// Forgets every object at once, marking each destroyed, for a new run of the player.
		/// </summary>
		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear();
			pendingDestroys.Clear();
		}

		/// <summary>
		/// Copies the object with its children and components. Public and [SerializeField] fields
		/// are copied; those pointing inside the original point to the matching parts of the copy.
		/// The copy wakes at once.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			}
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!building && copy.IsLive && copy.activeInHierarchy) ActivityChanged(copy, true);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelfValue;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component component in source.components)
			{
				if (component is Transform || component.destroyed) continue;
				Component made = (Component)Activator.CreateInstance(component.GetType(), true);
				copy.Attach(made);
				map[component] = made;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
			}
			return copy;
		}

		static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false))) continue;
					field.SetValue(copy, Remap(field.GetValue(source), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object target;
			if (value is Object && map.TryGetValue((Object)value, out target)) return target;
			Array array = value as Array;
			// Only single references and arrays of objects are remapped. A List of objects, or a
			// serializable class holding them, is left pointing at the same instance as the
			// original, whereas Unity's serializer copies lists and such classes and remaps the
			// references inside them too.
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}
	}
}
