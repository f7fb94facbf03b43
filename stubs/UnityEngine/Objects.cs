// A stand-in for the Unity engine: objects, components, transforms and the scripts' base class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get => objectName; set => objectName = value; }

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override string ToString() => name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied: any other object fails this cast. Unity's
			// Instantiate also clones components and assets.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Awake();
			return copy;
		}

		/// <summary>
		/// Destruction happens at once here. Unity defers it to the end of the current frame, so
		/// the object still answers as alive until then.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject g) g.DestroyTree();
			else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			else if (!ReferenceEquals(o, null)) o.destroyed = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only flips the flag. Unity also runs OnEnable or OnDisable, and Awake on first
		/// activation.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		Component Attach(Component c) { c.gameObject = this; components.Add(c); return c; }

		// A script's constructor may not load resources; Awake runs at once on an active object.
		public Component AddComponent(Type type)
		{
			Component c;
			Engine.constructing = true;
			try { c = (Component)Activator.CreateInstance(type); }
			catch (TargetInvocationException e) { throw e.InnerException; }
			finally { Engine.constructing = false; }
			Attach(c);
			if (activeInHierarchy) Engine.Call(c, "Awake");
			return c;
		}
		public Component AddComponent(string className) => AddComponent(Engine.FindType(className));
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		// Calls the named method on every component of this object, as the engine does.
		public void SendMessage(string methodName, object value = null)
		{
			if (!Engine.Deliver(this, methodName, value == null ? new object[0] : new[] { value })) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, active = active };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform)))
				copy.Attach(c.Clone());
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Awake()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray()) Engine.Call(c, "Awake");
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Awake();
		}

		internal void DestroyTree()
		{
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyTree();
			transform.parent = null;
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Light light => GetComponent<Light>();
		public Renderer renderer => GetComponent<Renderer>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		/// <summary>
		/// A shallow copy: fields that point at the original's objects keep pointing there. Unity's
		/// Instantiate redirects references inside the copied hierarchy to the copies.
		/// </summary>
		internal Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wakeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (Engine.Resume(c)) Engine.coroutines.Add(c);
			return c;
		}

		/// <summary>
		/// Matches iterators by their generated type name, so it stops coroutines started with an
		/// IEnumerator. Unity's string overload stops only coroutines started by name.
		/// </summary>
		public void StopCoroutine(string methodName) =>
			Engine.coroutines.RemoveAll(c => c.owner == this && c.routine.GetType().Name.Contains("<" + methodName + ">"));

		public static void print(object message) => Debug.Log(message);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the local values, which is how the host builds its scenes.
		public Transform parent
		{
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);

		Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale, p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
		}

		public void Translate(float x, float y, float z) => position = position + TransformDirection(new Vector3(x, y, z));
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
	}
}
