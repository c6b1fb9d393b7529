// The start: boots the game as the engine would, then turns typed commands, one a line, into
// frames and taps. Time passes only with `wait`.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	// dotnet run --project player -- [PLATFORM [WIDTH HEIGHT]]: the device to play, before the boot.
	public static void Main(string[] args)
	{
		// An unknown platform name makes Enum.Parse throw here, before the command loop, so the
		// exception is not caught and the run ends before any scene loads.
		if (args.Length > 0)
		{
			Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
		}
		// Width and height are read only when both are given, so a single extra argument sets the
		// platform alone and leaves the screen size unchanged.
		if (args.Length > 2)
		{
			Screen.SetResolution(int.Parse(args[1], CultureInfo.InvariantCulture), int.Parse(args[2], CultureInfo.InvariantCulture), true);
		}
		// The scenes must be registered and the first scene built before any command runs, because
		// commands look up objects of the live scene.
		Boot();
		string line;
		// HasQuit is checked before each read, so an Application.Quit during a command stops the
		// loop after that command, and end of input stops it too.
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces collapse, so a blank or space-only line gives no words and is
			// skipped.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
			{
				continue;
			}
			if (word[0] == "quit")
			{
				break;
			}
			// A bad command (a missing word, a number that does not parse, an unknown object)
			// prints one error line, and the loop reads the next command.
			try
			{
				Run(word);
			}
			catch (Exception e)
			{
				Console.WriteLine("[error] " + e.Message);
			}
		}
	}

	public static void Boot()
	{
		Scenes.Register();
		Engine.Boot(typeof(CommonManager).Assembly, "TitleLayer");
	}

	public static void Run(string[] word)
	{
		switch (word[0])
		{
			case "wait":
				// Engine.Run rounds the seconds to whole 1/60 s frames, so "wait 0.5" runs 30
				// frames and "wait 0.005" runs none.
				Engine.Run(Number(word[1]));
				break;
			case "click":
				// The click runs only the listeners added to onClick; if the object has no Button,
				// GetComponent gives null and the command ends as an error.
				Named(word[1]).GetComponent<Button>().onClick.Invoke();
				break;
			case "call":
				// Every word after the method name is parsed as an int, so "call M 1 2" can reach
				// only a public M(int, int).
				Call(word[1], word.Skip(2).Select(n => (object)int.Parse(n, CultureInfo.InvariantCulture)).ToArray());
				break;
			case "hit":
				// Each object receives OnCollisionEnter2D with the other as its collision; the
				// impulse is 1 unless a fourth word gives it.
				Engine.Collide(Named(word[1]), Named(word[2]), word.Length > 3 ? Number(word[3]) : 1f);
				break;
			case "key":
				Engine.PressKey(Enum.Parse<KeyCode>(word[1]));
				break;
			case "look":
				Look(Named(word[1]));
				break;
			default:
				Console.WriteLine("[error] unknown command: " + word[0]);
				break;
		}
	}

	public static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// The first live object of that name, active or not.
	public static GameObject Named(string name)
	{
		// Engine.Objects holds only objects not yet destroyed, inactive ones included, unlike
		// GameObject.Find, which skips inactive objects.
		return Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
	}

	// As a button wired in a scene: the public method on the first component of the scene that has it.
	private static void Call(string method, object[] args)
	{
		// Parameter types must match the arguments' runtime types exactly, so only int parameters
		// can match here.
		Type[] types = args.Select(a => a.GetType()).ToArray();
		// Objects are searched in creation order and components in the order they were added; the
		// first match is the only one called.
		foreach (GameObject o in Engine.Objects.ToArray())
		{
			foreach (MonoBehaviour component in o.GetComponents<MonoBehaviour>())
			{
				MethodInfo found = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, types);
				if (found != null)
				{
					// DoNotWrapExceptions lets the game's own exception reach the "[error]" line
					// with its message, not wrapped in a TargetInvocationException.
					found.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
		// A method that no component has is reported as a printed line, not thrown.
		Console.WriteLine("[error] no component has " + method);
	}

	private static void Look(GameObject o)
	{
		Vector3 p = o.transform.position;
		// Only x and y are printed; z is left out.
		Console.WriteLine("[look] " + o.name + " active " + o.activeSelf + " position " + F(p.x) + " " + F(p.y));
		// Only the component kinds below print a line; any other component prints nothing.
		foreach (Component c in o.GetComponents<Component>())
		{
			switch (c)
			{
				case Rigidbody2D body:
					Console.WriteLine("  velocity " + F(body.velocity.x) + " " + F(body.velocity.y) + " angularVelocity " + F(body.angularVelocity));
					break;
				case Text text:
					Console.WriteLine("  text " + text.text);
					break;
				case Image image:
					// A missing sprite prints an empty name after "sprite".
					Console.WriteLine("  sprite " + image.sprite?.name);
					break;
				case RawImage raw:
					Console.WriteLine("  texture " + raw.texture?.name);
					break;
				case Camera camera:
					Console.WriteLine("  rect " + F(camera.rect.x) + " " + F(camera.rect.y) + " " + F(camera.rect.width) + " " + F(camera.rect.height) + " orthographicSize " + F(camera.orthographicSize));
					break;
			}
		}
	}

	private static string F(float value)
	{
		// The value is printed with up to three decimals and no trailing zeros, using a point: 1.5
		// gives "1.5" and 0.33333 gives "0.333".
		return value.ToString("0.###", CultureInfo.InvariantCulture);
	}
}
