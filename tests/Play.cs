// Drives the game as player/ does: Engine.Boot with player's scenes, then player's own commands,
// reading what the game printed to the screen.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	private readonly TextWriter _console = Console.Out;
	private readonly StringWriter _screen = new StringWriter();

	protected Play()
	{
		Console.SetOut(_screen);
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.IPhonePlayer;
		Screen.SetResolution(640, 1136, false);
		InterstitialAd.LoadFails = false;
		// The icon list goes to a closed port on this machine unless a test serves it.
		Serve("http://127.0.0.1:" + FreePort());
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		Serve(null);
	}

	protected string Printed
	{
		get { return _screen.ToString(); }
	}

	protected static string Scene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	protected static void Serve(string webBase)
	{
		Environment.SetEnvironmentVariable("UNITY_WEB_BASE", webBase);
	}

	internal static int FreePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	protected static void Boot()
	{
		Program.Boot();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command.Split(' '));
		}
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Step();
		}
	}

	// Starts stage NO with help already seen; its Start has run, the ball is still held.
	protected static void Stage(int no)
	{
		PlayerPrefs.SetInt(Util.DB_HELP_LAYER, 1);
		Do("call GoGame " + no, "wait 0.2");
		Assert.Equal("Stage" + no, Scene);
	}

	protected static GameObject Obj(string name)
	{
		return Program.Named(name);
	}

	protected static T Get<T>(string name)
	{
		return Obj(name).GetComponent<T>();
	}

	// A select button's sprite and number.
	protected static (string sprite, string number) Shown(string button)
	{
		return (Get<Image>(button).sprite.name, Obj(button).GetComponentInChildren<Text>().text);
	}

	protected int Count(string line)
	{
		return Printed.Split(Environment.NewLine).Count(l => l == line);
	}

	protected void ClearPrinted()
	{
		_screen.GetStringBuilder().Clear();
	}
}

// Serves the icon list and images on this machine: PATH to status and body.
public sealed class Server : IDisposable
{
	private readonly HttpListener _listener = new HttpListener();

	public Server(Func<string, (int status, string body)> answer)
	{
		Base = "http://127.0.0.1:" + Play.FreePort() + "/";
		_listener.Prefixes.Add(Base);
		_listener.Start();
		new System.Threading.Thread(() =>
		{
			while (_listener.IsListening)
			{
				try
				{
					HttpListenerContext context = _listener.GetContext();
					(int status, string body) = answer(context.Request.Url.AbsolutePath);
					context.Response.StatusCode = status;
					context.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(body));
					context.Response.Close();
				}
				catch (Exception)
				{
				}
			}
		}) { IsBackground = true }.Start();
	}

	public string Base { get; }

	public void Dispose()
	{
		_listener.Close();
	}
}
