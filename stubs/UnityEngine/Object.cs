// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get => objectName; set => objectName = value; }

		internal virtual bool Gone => destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.Gone;
			bool bNull = b is null || b.Gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => o != null;

		public override bool Equals(object o) => ReferenceEquals(this, o);

		public override int GetHashCode() => id;

		public static void Destroy(Object obj) => EngineLoop.Destroy(obj);

		public static T Instantiate<T>(T original) where T : Object => EngineLoop.Clone(original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T clone = EngineLoop.Clone(original);
			Transform t = clone is GameObject go ? go.transform : ((Component)(Object)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object
		{
			T[] found = FindObjectsOfType<T>(includeInactive);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Only components are collected, so asking for GameObject gives an empty array here,
		/// whereas Unity's FindObjectsOfType also returns game objects.
		/// </summary>
		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in EngineLoop.objects)
			{
				if (includeInactive || go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is T t)
						{
							found.Add(t);
						}
					}
				}
			}
			return found.ToArray();
		}

		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			EngineLoop.objects.Add(this);
		}

		public Transform transform { get; internal set; }

		public bool activeSelf => self;

		public bool activeInHierarchy => self && !Gone && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			if (c is Transform t)
			{
				// A RectTransform takes the place of the plain Transform.
				components.Remove(transform);
				t.gameObject = this;
				components.Insert(0, t);
				transform = t;
				return c;
			}
			return Attach(c);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default;
		}

		/// <summary>
		/// An undefined tag simply gives false here, unlike Unity, which throws for a tag not
		/// defined in the project.
		/// </summary>
		public bool CompareTag(string value) => tag == value;

		public void SetActive(bool value)
		{
			if (self != value)
			{
				self = value;
				foreach (Component c in EngineLoop.ComponentsUnder(this))
				{
					EngineLoop.Refresh(c);
				}
			}
		}

		/// <summary>
		/// The name is matched whole, so a slash path is not followed as Unity's GameObject.Find
		/// would.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.objects)
			{
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			EngineLoop.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal override bool Gone => destroyed || gameObject.destroyed;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public bool CompareTag(string value) => gameObject.tag == value;
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent => parentTransform;

		/// <summary>
		/// Parent scale is ignored here, unlike Unity, which scales the local position by each
		/// parent's localScale.
		/// </summary>
		public Vector3 position
		{
			get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 right => rotation * Vector3.right;

		internal Transform root => parent is null ? this : parent.root;

		// Keeps the world position and rotation, as Unity's SetParent does.
		public void SetParent(Transform newParent)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			position = p;
			rotation = r;
		}

		/// <summary>
		/// Only direct children with the exact name match; Unity's Transform.Find also follows
		/// slash-separated paths.
		/// </summary>
		public Transform Find(string childName) => children.Find(c => c.name == childName);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled != value)
				{
					isEnabled = value;
					EngineLoop.Refresh(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> routines = new List<Coroutine>();

		public static void print(object message) => Debug.Log(message);

		// Runs to the first yield at once; the rest runs in the frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine };
			routines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			routine.stopped = true;
			routines.Remove(routine);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines)
			{
				c.stopped = true;
			}
			routines.Clear();
		}

		internal void RunCoroutines()
		{
			foreach (Coroutine c in routines.ToArray())
			{
				// A coroutine on an inactive object is only skipped and resumes once the object is
				// active again; in Unity, deactivating the object stops its coroutines.
				if (!c.stopped && Time.time >= c.resumeAt - 1e-4f && gameObject.activeInHierarchy)
				{
					c.Advance();
				}
			}
			routines.RemoveAll(c => c.stopped);
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool stopped;

		internal void Advance()
		{
			if (!routine.MoveNext())
			{
				stopped = true;
				return;
			}
			// Any yield other than WaitForSeconds resumes at the next run, whereas Unity waits for
			// a yielded nested coroutine or IEnumerator to finish.
			resumeAt = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0f);
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
