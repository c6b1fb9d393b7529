// The host's part of the scenes: for each scene, just the objects that the game's scripts look up,
// with their components and the fields a scene sets in the Inspector. Sprites are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine's scene load, which defers Awake until the builder returns, so
/// the fields set below are in place before any script's Awake reads them.
/// </summary>
public static class Scenes
{
	// The blocks of each stage: name, position and, where not 0, the range of its MoveTate (or of
	// its MoveYoko in stages 7 and 9).
	private static readonly (string name, float x, float y, float range)[][] _blocks =
	{
		new[] { ("BlockBlue", 0f, -3f, 0f) },
		new[] { ("BlockBlue", -1.5f, -3f, 0f), ("BlockYellow40", 1.5f, -3f, 0f) },
		new[] { ("BlockBlueFlip", 1.5f, -3f, 0f), ("BlockYellow", -1.25f, 1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -3f, 0f), ("BlockYellow", 1f, -0.65f, 0f) },
		new[] { ("BlockBlue", -1.5f, 0.95f, 0f), ("BlockYellow", 0f, 1.3f, 0f), ("BlockRed", 1.5f, -0.7f, 0f) },
		new[] { ("BlockBlueFlip", -1.5f, -3f, 0f), ("BlockYellowFlip", 0f, -3f, 0f), ("BlockRed", 1.5f, -2f, 1.5f) },
		new[] { ("BlockBlue", -2f, -1f, 1.5f), ("BlockYellow", 0f, 1f, -1.5f), ("BlockRed", 1.5f, -2.5f, 1f) },
		new[] { ("BlockBlue", -1.5f, -3f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, -1.5f) },
		new[] { ("BlockBlue", -2f, -2f, 1.5f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1f, -1f, -1.5f) },
		new[] { ("BlockBlue", -1.5f, -1f, 0f), ("BlockYellow", 1.5f, -1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -1f, 0f), ("BlockYellow", 1.5f, -2.5f, 0f) },
		new[] { ("BlockBlue", -1.5f, -3f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -3f, 0f), ("BlockYellow", 0f, -1f, 0f), ("BlockRed", 1.5f, -2f, 1.2f) },
		new[] { ("BlockBlue", -1.5f, -2f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -2f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -2f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -2f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -2f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, -1.2f) },
		new[] { ("BlockBlue", -1.5f, -2f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, 0f) },
		new[] { ("BlockBlue", -1.5f, -2f, 0f), ("BlockYellow", 0f, -3f, 0f), ("BlockRed", 1.5f, -1f, 0f) },
	};

	/// <summary>
	/// This must run before Engine.Boot, which loads the first scene by its registered name.
	/// </summary>
	public static void Register()
	{
		Engine.Scenes["TitleLayer"] = Title;
		Engine.Scenes["SelectLayer"] = Select;
		// These scenes need no looked-up objects beyond the camera with its layer script and the
		// canvas.
		Engine.Scenes["EditLayer"] = () => Frame(typeof(EditLayer), false);
		Engine.Scenes["HelpLayer"] = () => Frame(typeof(HelpLayer), false);
		Engine.Scenes["ResultLayer"] = () => Frame(typeof(ResultLayer), false);
		Engine.Scenes["ClearLayer"] = Clear;
		// One stage scene per row of _blocks: 20 rows give Stage1 to Stage20.
		for (int no = 1; no <= _blocks.Length; no++)
		{
			// A copy per pass is needed because the lambdas share the loop variable; capturing no
			// would give each of them 21, past the last row of _blocks.
			int stageNo = no;
			Engine.Scenes["Stage" + no] = () => Stage(stageNo);
		}
	}

	// Every scene: a camera with the scene's layer script and a canvas with CanvasBase.
	private static Transform Frame(Type layer, bool stage)
	{
		// The layer script is a component of the camera object, which stage scenes name
		// "GameCamera" and the others "Main Camera".
		new GameObject(stage ? "GameCamera" : "Main Camera", typeof(Camera), layer);
		// The canvas transform is returned so that the scene's UI objects can be made as its
		// children.
		return new GameObject(stage ? "GameCanvas" : "Canvas", typeof(CanvasBase)).transform;
	}

	private static GameObject Make(string name, Transform parent, params Type[] components)
	{
		GameObject made = new GameObject(name, components);
		// Setting parent also adds the object to the parent's children, so it is destroyed with
		// its parent and is inactive while its parent is.
		made.transform.parent = parent;
		return made;
	}

	private static T Add<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent, typeof(T)).GetComponent<T>();
	}

	// A block: a kinematic body at (x, y), with any mover given.
	private static GameObject Block(string name, float x, float y, params Type[] movers)
	{
		// The body is added ahead of any mover, so it is always the block's first component.
		GameObject block = Make(name, null, movers.Prepend(typeof(Rigidbody2D)).ToArray());
		block.transform.position = new Vector3(x, y);
		// Kinematic, so each physics step adds no gravity and the body moves only by its velocity.
		block.GetComponent<Rigidbody2D>().isKinematic = true;
		return block;
	}

	private static Sprite Blank(string name)
	{
		// The texture is made from an empty byte array; the name on the sprite is what "look"
		// prints.
		return new Sprite { name = name, texture = new Texture2D(new byte[0]) { name = name } };
	}

	private static void Title()
	{
		Transform canvas = Frame(typeof(TitleLayer), false);
		// The previous scene's objects are destroyed before the builder runs, so Find gives the
		// camera that Frame has just made.
		TitleLayer layer = GameObject.Find("Main Camera").GetComponent<TitleLayer>();
		// Each array has four slots, filled in the loop at index i - 1 for the objects numbered 1
		// to 4.
		layer._iconList = new RawImage[4];
		layer._iconNameList = new Text[4];
		for (int i = 1; i <= 4; i++)
		{
			Add<Image>("LocalIcon" + i, canvas).sprite = Blank("LocalIcon" + i);
			layer._iconList[i - 1] = Add<RawImage>("Icon" + i, canvas);
			layer._iconNameList[i - 1] = Add<Text>("IconName" + i, canvas);
		}
		layer._iconNew = Add<Image>("IconNew", canvas);
	}

	private static void Select()
	{
		Transform canvas = Frame(typeof(SelectLayer), false);
		GameObject.Find("Main Camera").GetComponent<SelectLayer>()._canvasBase = canvas.GetComponent<CanvasBase>();
		// 20 buttons, Btn1 to Btn20, each with a child Label whose text is its number.
		for (int no = 1; no <= 20; no++)
		{
			GameObject button = Make("Btn" + no, canvas, typeof(Image), typeof(Button));
			button.GetComponent<Image>().sprite = Blank("btn");
			Add<Text>("Label", button.transform).text = no.ToString();
		}
		Add<Image>("BtnKey", canvas).sprite = Blank("key");
		Add<Image>("BtnRed", canvas).sprite = Blank("red");
	}

	private static void Stage(int no)
	{
		// The layer script is found by name in the game's assembly, so stage 7 gets the type named
		// Stage7Layer.
		Transform canvas = Frame(typeof(GameLayer).Assembly.GetType("Stage" + no + "Layer"), true);
		Make("MojiMiss", canvas, typeof(MojiManager));
		Make("MojiClear", canvas, typeof(MojiManager));
		// The ball waits just outside the field, on the side it is launched from: GameLayer counts
		// play from the moment it enters.
		float side = no == 3 || no == 4 || no == 9 || no == 11 ? 1f : -1f;
		// A Rigidbody2D that is not kinematic, so the ball gains gravity each frame; for stage 5,
		// side is -1 and the ball starts at (-3.5, 0).
		Make("BallObj", null, typeof(Rigidbody2D), typeof(Ball)).transform.position = new Vector3(3.5f * side, 0f);
		// The goal carries only its tag and has no components; contacts with it come from the
		// "hit" command.
		Make("Goal", null).tag = "Goal";
		foreach (var (name, x, y, range) in _blocks[no - 1])
		{
			// A range of 0 leaves the block still; stage 9's BlockYellow (range 0) stays still
			// although the other two blocks of that stage move.
			if (range == 0f)
			{
				Block(name, x, y);
			}
			else if (no == 7 || no == 9)
			{
				MoveYoko yoko = Block(name, x, y, typeof(MoveYoko)).GetComponent<MoveYoko>();
				// Every moving block gets the same speed of 0.05; the range is copied as it
				// stands, sign included.
				yoko._speed = 0.05f;
				yoko._range = range;
			}
			else
			{
				MoveTate tate = Block(name, x, y, typeof(MoveTate)).GetComponent<MoveTate>();
				tate._speed = 0.05f;
				tate._range = range;
			}
		}
	}

	private static void Clear()
	{
		Frame(typeof(ClearLayer), false);
		GameObject ball = Make("BallObj", null, typeof(Rigidbody2D), typeof(BallClear));
		// ClearLayer is given the ball's body directly, not a lookup.
		GameObject.Find("Main Camera").GetComponent<ClearLayer>()._ball = ball.GetComponent<Rigidbody2D>();
		// The clear scene has one still red block at (2, -3).
		Block("BlockRed", 2f, -3f);
		Make("Goal", null).tag = "Goal";
	}
}
