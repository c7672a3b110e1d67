// Stand-in for the engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Engine.cs runs their life cycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.IsGone;
			bool bNull = (object)b == null || b.IsGone;
			if (aNull || bNull) { return aNull && bNull; }
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsGone); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		internal virtual bool IsGone { get { return destroyed; } }

		public static Object Instantiate(Object original)
		{
			Prefab prefab = original as Prefab;
			// Only a Prefab can be instantiated here, and anything else throws ArgumentException,
			// while Unity clones any object, scene objects and components included.
			if (prefab == null) { throw new ArgumentException("Only prefabs from Resources.Load can be instantiated"); }
			return Engine.Build(prefab);
		}

		public static void Destroy(Object obj)
		{
			if ((object)obj != null) { Engine.destroyQueue.Add(obj); }
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			go.transform.root.gameObject.persistent = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.activeInHierarchy) { found.AddRange(go.Components<T>()); }
			}
			return found.ToArray();
		}
	}

	/// <summary>What Resources.Load hands out: a registered builder that Instantiate runs.</summary>
	public sealed class Prefab : Object
	{
		internal Func<GameObject> builder;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		bool active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) { return; }
			active = value;
			if (value && activeInHierarchy) { Engine.AwakeTree(this); }
		}

		internal IEnumerable<T> Components<T>()
		{
			foreach (Component c in components.ToArray())
			{
				if (c is T t && !c.destroyed) { yield return t; }
			}
		}

		public T GetComponent<T>() where T : class
		{
			foreach (T t in Components<T>()) { return t; }
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found) where T : class
		{
			if (!go.activeInHierarchy) { return; }
			found.AddRange(go.Components<T>());
			foreach (Transform child in go.transform.children.ToArray()) { Collect(child.gameObject, found); }
		}

		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) { return found; }
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			if (Engine.building == 0 && activeInHierarchy) { Engine.AwakeTree(this); }
			return component;
		}

		void Attach(Component component)
		{
			component.owner = this;
			components.Add(component);
			if (component is MonoBehaviour mb) { Engine.behaviours.Add(mb); }
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.name == name && go.activeInHierarchy) { return go; }
			}
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		internal override bool IsGone { get { return destroyed || owner.destroyed; } }

		public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() where T : class { return owner.GetComponentInParent<T>(); }

		public Renderer renderer { get { return owner.renderer; } }
		public AudioSource audio { get { return owner.audio; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Animation animation { get { return owner.animation; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field, so changing it calls no OnEnable or OnDisable, which Unity's
		/// enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Time.time + time, rate = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(c => c.target == (object)this);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(c => c.target == (object)this && c.method == methodName);
		}
	}

	public class Transform : Component
	{
		Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// This public field holds only the z turn and does not combine with the parents' turns,
		/// while Unity's rotation is a world-space property.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public new Transform transform { get { return this; } }
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Vector3 localPosition
		{
			get { return local; }
			set { local = value; }
		}

		public Vector3 position
		{
			get
			{
				if (parentTransform == null) { return local; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 p = parentTransform.position;
				// The world position is the parent's position plus the local offset times the
				// parent's lossy scale, axis by axis. Rotation is ignored, while Unity also turns
				// the offset by the parents' rotations.
				return new Vector3(p.x + local.x * s.x, p.y + local.y * s.y, p.z + local.z * s.z);
			}
			set
			{
				if (parentTransform == null) { local = value; return; }
				Vector3 s = parentTransform.lossyScale;
				Vector3 p = parentTransform.position;
				local = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
			}
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null) { parentTransform.children.Remove(this); }
			parentTransform = newParent;
			if (newParent != null) { newParent.children.Add(this); }
			// Only the world position is kept here, while Unity with worldPositionStays also keeps
			// the world rotation and scale.
			if (worldPositionStays) { position = world; }
			if (owner.activeInHierarchy && Engine.building == 0) { Engine.AwakeTree(owner); }
		}

		public void SetAsLastSibling()
		{
			// A root object stays in place here, while Unity moves it to the end of the scene's
			// root list.
			if (parentTransform == null) { return; }
			parentTransform.children.Remove(this);
			parentTransform.children.Add(this);
		}

		public int GetSiblingIndex()
		{
			// A root reports 0 here, while Unity gives its index among the scene's root objects.
			return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
		}

		public Transform GetChild(int index) { return children[index]; }
	}
}
