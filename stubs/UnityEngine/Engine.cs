// Stand-in for the Unity engine's own part: scenes, the frame loop with its messages, Invoke,
// coroutines and simulated time. The host fills Scenes and drives it with Boot, Step, Run,
// Collide and PressKey. No rendering and no collision detection: the host reports contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		private const double _FRAME = 1.0 / 60.0;
		private const double _EPSILON = 1e-4;

		// Scene name to the method that builds its objects.
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static Assembly game;
		internal static string activeScene;
		internal static KeyCode? keyDown;

		private static readonly List<(MonoBehaviour target, string method, double due)> _invokes = new List<(MonoBehaviour, string, double)>();
		private static readonly List<Routine> _routines = new List<Routine>();
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
		private static List<Component> _toAwake;
		private static string _nextScene;
		private static KeyCode? _keyPressed;
		private static int _frame;

		// The live objects, in the order they were made.
		public static IReadOnlyList<GameObject> Objects
		{
			get { return objects; }
		}

		// Set by Application.Quit; the host stops running frames.
		public static bool HasQuit { get; internal set; }

		internal static double time
		{
			get { return _frame * _FRAME; }
		}

		private sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
			public AsyncOperation operation;
		}

		// Destroys every live object, runs the game's [RuntimeInitializeOnLoadMethod] methods, then
		// loads the first scene.
		public static void Boot(Assembly gameAssembly, string firstScene)
		{
			foreach (GameObject o in objects.ToArray())
			{
				Object.Destroy(o);
			}
			_invokes.Clear();
			_routines.Clear();
			_nextScene = null;
			_keyPressed = keyDown = null;
			_frame = 0;
			HasQuit = false;
			game = gameAssembly;
			foreach (Type type in game.GetTypes())
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
					{
						method.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
					}
				}
			}
			LoadScene(firstScene);
			if (_nextScene != null)
			{
				Load();
			}
		}

		// One frame: a pending scene load, Start, the physics step, Update, due Invokes, coroutines.
		public static void Step()
		{
			if (_nextScene != null)
			{
				Load();
			}
			keyDown = _keyPressed;
			_keyPressed = null;
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started && Runs(behaviour))
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			}
			foreach (GameObject o in objects.ToArray())
			{
				foreach (Rigidbody2D body in o.GetComponents<Rigidbody2D>())
				{
					if (Runs(body))
					{
						body.Step((float)_FRAME);
					}
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && Runs(behaviour))
				{
					Send(behaviour, "Update");
				}
			}
			foreach (var call in _invokes.ToArray())
			{
				if (call.due <= time + _EPSILON)
				{
					_invokes.Remove(call);
					if (!call.target.destroyed)
					{
						Send(call.target, call.method);
					}
				}
			}
			foreach (Routine routine in _routines.ToArray())
			{
				if (routine.owner.destroyed)
				{
					_routines.Remove(routine);
				}
				else if (_frame > routine.frame && routine.until <= time + _EPSILON && (routine.operation == null || routine.operation.isDone))
				{
					Advance(routine);
				}
			}
			_frame++;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / _FRAME); i > 0 && !HasQuit; i--)
			{
				Step();
			}
		}

		// Reports a contact, as the physics engine would: OnCollisionEnter2D goes to every component
		// of a (its collision's gameObject is b) and of b (with a).
		public static void Collide(GameObject a, GameObject b, float impulse)
		{
			Touch(a, b, impulse);
			Touch(b, a, impulse);
		}

		// Input.GetKeyDown(key) is true in the frame after this call.
		public static void PressKey(KeyCode key)
		{
			_keyPressed = key;
		}

		internal static void LoadScene(string sceneName)
		{
			string registered = Scenes.Keys.FirstOrDefault(k => string.Equals(k, sceneName, StringComparison.OrdinalIgnoreCase));
			if (registered == null)
			{
				Console.WriteLine("[error] Scene '" + sceneName + "' couldn't be loaded: it is not registered");
				return;
			}
			_nextScene = registered;
		}

		// Awake runs when a component is added, or once the whole scene is built for a scene's objects.
		internal static void Added(Component component)
		{
			if (_toAwake != null)
			{
				_toAwake.Add(component);
			}
			else
			{
				Send(component, "Awake");
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			_invokes.Add((target, method, time + delay));
		}

		// The coroutine runs to its first yield at once, then is stepped once a frame.
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine routine = new Routine { owner = owner, body = body };
			_routines.Add(routine);
			Advance(routine);
		}

		private static void Advance(Routine routine)
		{
			if (!routine.body.MoveNext())
			{
				_routines.Remove(routine);
				return;
			}
			routine.frame = _frame;
			routine.operation = routine.body.Current as AsyncOperation;
			routine.until = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0.0);
		}

		private static void Load()
		{
			string name = _nextScene;
			_nextScene = null;
			foreach (GameObject o in objects.ToArray())
			{
				if (!o.kept)
				{
					Object.Destroy(o);
				}
			}
			activeScene = name;
			Console.WriteLine("[scene] " + name);
			_toAwake = new List<Component>();
			try
			{
				Scenes[name]();
			}
			finally
			{
				List<Component> built = _toAwake;
				_toAwake = null;
				foreach (Component component in built)
				{
					if (!component.destroyed)
					{
						Send(component, "Awake");
					}
				}
			}
		}

		private static MonoBehaviour[] Behaviours()
		{
			return objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
		}

		private static bool Runs(Component component)
		{
			return !component.destroyed && component.gameObject.activeInHierarchy;
		}

		private static void Touch(GameObject self, GameObject other, float impulse)
		{
			Collision2D collision = new Collision2D(other, impulse);
			foreach (MonoBehaviour behaviour in self.GetComponents<MonoBehaviour>())
			{
				Send(behaviour, "OnCollisionEnter2D", collision);
			}
		}

		// Calls the named method, of any visibility, found on the runtime type or its base classes.
		private static void Send(Component target, string method, params object[] args)
		{
			Type type = target.GetType();
			if (!_methods.TryGetValue((type, method), out MethodInfo found))
			{
				for (Type t = type; found == null && t != null; t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
				}
				_methods[(type, method)] = found;
			}
			found?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}
}
