// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the members the game's scripts call. The scene is the list in Engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		// A component's name is its object's.
		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set
			{
				if (this is Component c) c.gameObject.name = value;
				else objectName = value;
			}
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		// Deferred to the end of the frame, as in the engine.
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) go.Remove();
			else if (obj is Component c) c.Remove();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here, since any other Object throws on this cast.
			// Unity also accepts a component, clones its whole object and returns the copied
			// component.
			var source = (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = source.CloneTree(map);
			clone.name = source.name + "(Clone)";
			clone.transform.SetParentRaw(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var pair in map)
				if (pair.Value is Component c) c.Remap(map);
			clone.Activate();
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public Transform transform;

		public GameObject(string name) : this(name, new Transform()) { }

		GameObject(string name, Transform transform)
		{
			this.name = name;
			this.transform = transform;
			Attach(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			if (value) Activate();
		}

		// Wakes every component of this object and its children once they are active.
		internal void Activate()
		{
			if (Engine.loading || !activeInHierarchy) return;
			foreach (var c in components.ToArray())
				if (!c.awoken && !c.destroyed)
				{
					c.awoken = true;
					if (c is MonoBehaviour mb) mb.Send("Awake");
				}
			foreach (var child in transform.children.ToArray()) child.gameObject.Activate();
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			Activate();
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			if (c is BoxCollider box) Engine.boxes.Add(box);
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (var c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>
		/// A name containing '/' is compared whole here, while Unity reads it as a path through the
		/// hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal void Remove()
		{
			if (destroyed) return;
			foreach (var child in transform.children.ToArray()) child.gameObject.Remove();
			foreach (var c in components) c.destroyed = true;
			destroyed = true;
			transform.SetParentRaw(null);
			Engine.objects.Remove(this);
		}

		internal GameObject CloneTree(Dictionary<Object, Object> map)
		{
			var clone = new GameObject(name, (Transform)transform.Copy());
			clone.activeSelf = activeSelf;
			map[this] = clone;
			map[transform] = clone.transform;
			foreach (var c in components)
				if (!c.destroyed && c != transform)
				{
					var copy = c.Copy();
					clone.Attach(copy);
					map[c] = copy;
				}
			foreach (var child in transform.children.ToArray())
				child.gameObject.CloneTree(map).transform.SetParentRaw(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();
		public GameObject gameObject;
		internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal void Remove()
		{
			destroyed = true;
			gameObject.components.Remove(this);
		}

		internal virtual Component Copy()
		{
			// Copies every field, including private and unserialized ones, and shares arrays and
			// other references with the source; Unity's Instantiate copies only serialized fields.
			var copy = (Component)MemberwiseClone();
			copy.awoken = false;
			return copy;
		}

		// Points the copied fields that refer into the cloned hierarchy at the clones.
		internal void Remap(Dictionary<Object, Object> map)
		{
			if (!fields.TryGetValue(GetType(), out var list))
			{
				list = new List<FieldInfo>();
				for (var type = GetType(); type != typeof(Component); type = type.BaseType)
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof(Object).IsAssignableFrom(field.FieldType) || typeof(Object[]).IsAssignableFrom(field.FieldType)) list.Add(field);
				fields[GetType()] = list;
			}
			foreach (var field in list)
			{
				object value = field.GetValue(this);
				if (value is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(this, mapped);
				else if (value is Object[] array)
				{
					var copy = (Object[])array.Clone();
					for (int i = 0; i < copy.Length; i++)
						if ((object)copy[i] != null && map.TryGetValue(copy[i], out var m)) copy[i] = m;
					field.SetValue(this, copy);
				}
			}
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here rather than Unity's property, so writing it runs no code.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		static readonly Dictionary<(Type, string), Action<MonoBehaviour, object>> messages = new Dictionary<(Type, string), Action<MonoBehaviour, object>>();

		public static void print(object message)
		{
			Engine.log(message == null ? "Null" : message.ToString());
		}

		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}

		// Messages are found by name whatever their access, as the engine does; an error in one is
		// reported and the loop goes on.
		internal void Send(string message, object argument = null)
		{
			var key = (GetType(), message);
			if (!messages.TryGetValue(key, out var call))
			{
				MethodInfo method = null;
				for (var type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1)) { method = m; break; }
				if (method != null)
				{
					var self = Expression.Parameter(typeof(MonoBehaviour));
					var arg = Expression.Parameter(typeof(object));
					var args = method.GetParameters().Select(p => Expression.Convert(arg, p.ParameterType));
					call = Expression.Lambda<Action<MonoBehaviour, object>>(Expression.Call(Expression.Convert(self, method.DeclaringType), method, args), self, arg).Compile();
				}
				messages[key] = call;
			}
			if (call == null) return;
			try
			{
				call(this, argument);
			}
			catch (Exception e)
			{
				Engine.log(e.GetType().Name + ": " + e.Message + " in " + GetType().Name + "." + message);
			}
		}
	}
}
