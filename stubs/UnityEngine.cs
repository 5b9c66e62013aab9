// Stand-in for the Unity engine: only the members that the scripts in src/ and the start (example/) use.
// It draws nothing and plays nothing: Animator and AudioSource print what they are asked and keep it.
// Engine runs the frames that Unity would run; there is no parent hierarchy between transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	/// <summary>Holds the rotation as Euler angles in degrees.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		/// <summary>Critically damped spring toward target, reaching it in about smoothTime.</summary>
		public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime) {
			float w = 2 / smoothTime, t = Time.deltaTime, c = current - target, k = (velocity + w * c) * t, e = (float)Math.Exp(-w * t);
			velocity = (velocity - w * k) * e;
			return target + (c + k) * e;
		}
	}

	public static class Random {
		static System.Random los = new System.Random();
		public static void InitState(int seed) => los = new System.Random(seed);
		public static float Range(float min, float max) => min + (float)los.NextDouble() * (max - min);
		public static int Range(int min, int max) => los.Next(min, max);
	}

	public static class Time {
		public static float deltaTime => 1 / 60f;
		public static float time { get; internal set; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }

		/// <summary>Moves along the object's own axes, turned as Unity turns them: z, then x, then y.</summary>
		public void Translate(Vector3 d) {
			Turn(ref d.x, ref d.y, eulerAngles.z);
			Turn(ref d.y, ref d.z, eulerAngles.x);
			Turn(ref d.z, ref d.x, eulerAngles.y);
			position = position + d;
		}

		static void Turn(ref float a, ref float b, float degrees) {
			double r = degrees * Math.PI / 180;
			float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
			(a, b) = (a * c - b * s, a * s + b * c);
		}
	}

	public class GameObject {
		public string name;
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public GameObject gameObject => this;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			(c as MonoBehaviour)?.Call("Awake");
			if (activeSelf) (c as MonoBehaviour)?.Call("OnEnable");
			return c;
		}

		public void SetActive(bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			foreach (var b in components.OfType<MonoBehaviour>()) {
				if (value) b.Call("OnEnable"); else b.routines.Clear();
			}
		}

		public void SendMessage(string method) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(method);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine) => Step(routine);

		void Step(IEnumerator routine) {
			if (!routine.MoveNext()) { routines.Remove(routine); return; }
			routines[routine] = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
		}

		internal void ResumeDue() {
			foreach (var r in routines.Where(p => p.Value <= Time.time + 0.0001f).Select(p => p.Key).ToList()) {
				if (routines.ContainsKey(r)) Step(r);
			}
		}

		internal void Call(string method) {
			GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
				?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Animator : Component {
		public string state;
		public void Play(string stateName) { state = stateName; Console.WriteLine($"{gameObject.name}: {stateName}"); }
		public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
		public void CrossFade(string stateName, float duration) => Play(stateName);
		public void CrossFade(string stateName, float duration, int layer, float normalizedTime) => Play(stateName);
	}

	/// <summary>A blank placeholder: the clips are assets and are not here.</summary>
	public class AudioClip {
		public string name;
	}

	public class AudioSource : Component {
		public float pitch = 1;
		public List<string> played = new List<string>();
		public void PlayOneShot(AudioClip clip, float volume) {
			played.Add(clip.name);
			Console.WriteLine($"{gameObject.name}: {clip.name} pitch {pitch:0.00} volume {volume:0.00}");
		}
	}

	/// <summary>Does the engine's part for the start and the tests: frames of 1/60 s.</summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		static int frames;

		/// <summary>Clears every object and the clock, and seeds Random, so that each run is repeatable.</summary>
		public static void Reset() {
			objects.Clear();
			frames = 0;
			Time.time = 0;
			Random.InitState(0);
		}

		public static void Run(float seconds) {
			for (int n = (int)Math.Round(seconds * 60); n > 0; n--) {
				Time.time = ++frames * Time.deltaTime;
				var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
				foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
				foreach (var b in behaviours.Where(b => b.gameObject.activeSelf)) b.Call("Update");
				foreach (var b in behaviours) b.ResumeDue();
			}
		}
	}
}
