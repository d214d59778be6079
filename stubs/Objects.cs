// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour),
// written from the app's calls: only what the scripts use, run by the Player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;
		internal bool destroyed;

		// A destroyed object compares equal to null, as the scripts' "x == null" checks expect.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return this == o as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Marks the object, and a GameObject's components, destroyed at once, so they equal null
		/// straight away; Unity defers destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
				foreach (Component c in go.components)
					c.destroyed = true;
			obj.destroyed = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Player.objects)
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c))
						return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Player.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Player.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T)
					return (T)c;
			return null;
		}

		public static GameObject Find(string name)
		{
			return Player.objects.Find(go => !go.destroyed && go.name == name);
		}

		/// <summary>
		/// Any tag string is accepted, and an unknown one gives an empty array; Unity throws for a
		/// tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.objects.FindAll(go => !go.destroyed && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = this };
			co.stack.Push(routine);
			// Runs to its first yield at once, as the engine does.
			if (Player.Step(co))
				Player.coroutines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}
}
