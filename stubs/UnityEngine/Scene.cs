// Stand-in for the Unity engine: the scene's objects and their components.
using System.Collections.Generic;

namespace UnityEngine {
	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class GameObject {
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		public string name;
		public int layer;
		public readonly Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public static GameObject Find(string name) => scene.Find(g => g.name == name);
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Only a link: unlike Unity, moving a parent does not move its children, and position
		/// stays each object's own.
		/// </summary>
		public Transform parent;
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Transform Find(string name) => GameObject.scene.Find(g => g.transform.parent == this && g.name == name)?.transform;
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
		public void Rotate(float x, float y, float z) { rotation *= Quaternion.Euler(x, y, z); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material {
		public Texture2D mainTexture;
	}

	public class Texture2D {
		public string name;
	}

	public class AnimationState {
		public float time, speed = 1;
	}

	public class Animation : Component {
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;
		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : states[name] = new AnimationState();
		public void Play(string name) { playing = name; }
		/// <summary>
		/// Switches at once, unlike Unity's CrossFade, which blends into the clip over a time span.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
	}

	public class Collider : Component {
	}
}
