// Stand-in for Unity's object model (namespace UnityEngine): Object, GameObject, Component,
// Transform, Behaviour and MonoBehaviour, with Invoke and coroutines. A destroyed Object compares
// equal to null and converts to false; the frame loop that drives them is StandIn.Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

	public class Object
	{
		public string name { get; set; }
		public HideFlags hideFlags;
		internal bool destroyed;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		/// <summary>
		/// Returns the bare name, while Unity's Object.ToString adds the type in parentheses.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object obj) => Destroy(obj, 0);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, Time.time + t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Instantiate(original, position, rotation);

		public static Object FindObjectOfType(Type type) =>
			Host.Live().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		internal bool awoken, started;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Host.Enabled(this);
				else Host.Send(this, "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
		public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Host.CancelInvoke(this, methodName);
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Host.AddComponent(this, type, !Host.building);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		public Animation animation => GetComponent<Animation>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			if (!value) Host.ForEachBehaviour(this, b => { if (was && b.awoken && b.enabled) Host.Send(b, "OnDisable"); });
			active = value;
			if (!value || !activeInHierarchy || Host.building) return;
			Host.ForEachBehaviour(this, b => { if (b.awoken && b.enabled) Host.Enabled(b); });
			Host.Awaken(this);
		}

		/// <summary>
		/// Compares the whole name, while Unity also reads a name containing '/' as a path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Host.Live().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// An unknown tag gives an empty array here, whereas Unity throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Live().Where(g => g.tag == tag).ToArray();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			// No scale enters this calculation because this Transform has none; Unity's world
			// position also applies the parents' scale.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		/// <summary>A direct child by name, active or not.</summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name && !c.destroyed);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
