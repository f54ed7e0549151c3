// The start: does the host's part of Unity for the game's scripts, on the stand-in engine of stubs/. It builds each
// scene (there are no scene files and no art: a sprite is its name, a sound a named AudioClip), runs the frames and
// passes typed commands on as taps, drags and keys. The README lists the commands.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// One clip named click goes to every button and script that the loader wires with a sound. Playing
/// it prints "sound click", which is the line the tests compare.
/// </summary>
public static class Program
{
	static readonly AudioClip click = new AudioClip { name = "click" };

	public static void Main()
	{
		Start();
		for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Run(line);
	}

	public static void Start()
	{
		// The loader must be set before the first frame. LoadLevel only records the scene name,
		// and Frame builds that scene at its end, so the home scene's Start runs in the next
		// frame.
		Engine.loadScene = Load;
		Application.LoadLevel("HomeScene");
		Engine.Frame();
	}

	public static void Run(string line)
	{
		// Repeated spaces give no empty words. An empty line has no first word, so it falls to the
		// default case.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float value = 0;
		switch (words.FirstOrDefault())
		{
			case "click" when words.Length == 2:
				// All three messages reach the first active object with that name in one frame,
				// after Start and before Update. A UIButton turns OnClick into a call of its
				// onClick.
				Engine.Frame(() => Send(words[1], "OnMouseDown", "OnMouseUp", "OnClick"));
				break;
			case "drag" when words.Length == 3 && float.TryParse(words[2], out value):
				// Only x is set, in screen pixels, and it stays set until the next drag. On the
				// 800x600 screen with orthographic size 5, ScreenToWorldPoint gives 60 pixels a
				// unit, so 490 maps to (490 - 400) / 60 = 1.5.
				Input.mousePosition = new Vector3(value, 0, 0);
				Engine.Frame(() => Send(words[1], "OnMouseDrag"));
				break;
			case "key" when words.Length == 2 && words[1] == "escape":
				// The key is set in the input step, so that frame's Update sees it, and Frame
				// clears it at its end.
				Engine.Frame(() => Input.keyDown = KeyCode.Escape);
				break;
			case "wait" when words.Length == 2 && float.TryParse(words[1], out value):
				// The seconds become 0.02 s frames, never fewer than one: wait 0.5 runs 25 frames,
				// and wait 0.01 rounds to 0 yet still runs one.
				for (int i = 0; i < Math.Max(1, Math.Round(value / Engine.timeStep)); i++) Engine.Frame();
				break;
			case "show" when words.Length == 1:
				// The frame first lets a scene loaded by the last command run its Start. The tree
				// then prints from the root objects and skips each inactive one with all of its
				// children.
				Engine.Frame();
				Console.WriteLine(Application.loadedLevelName);
				foreach (GameObject g in Engine.scene.Where(g => g.transform.parent == null).ToList()) Show(g, "  ");
				break;
			default:
				Console.WriteLine("not a command: " + line);
				break;
		}
	}

	// The input of a frame, after the Start of what the last scene load brought.
	static void Send(string name, params string[] messages)
	{
		// Find sees only active objects, so an inactive target is reported as missing and gets no
		// message.
		GameObject target = GameObject.Find(name);
		if (target == null) Console.WriteLine("nothing is named " + name);
		foreach (string message in messages) target?.SendMessage(message);
	}

	static void Show(GameObject g, string indent)
	{
		if (!g.activeSelf) return;
		Vector3 p = g.transform.position;
		string text = g.GetComponent<TextMesh>()?.text ?? g.GetComponent<UILabel>()?.text, sprite = g.GetComponent<UISprite>()?.spriteName;
		Console.WriteLine($"{indent}{g.name} at {p.x:0.##},{p.y:0.##}" + (text == null ? "" : $" \"{text}\"") + (sprite == null ? "" : " sprite " + sprite));
		foreach (Transform child in g.transform) Show(child.gameObject, indent + "  ");
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		// Transform keeps world positions, so x and y are world coordinates whether or not there
		// is a parent.
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static T Add<T>(string name, float x = 0, float y = 0, GameObject parent = null) where T : Component, new() => Make(name, parent, x, y).AddComponent<T>();

	static void Button(string name, float x, float y) => Add<btnCilckScript>(name, x, y).btnClickSound = click;

	// The scene loader: each scene's objects, under the names that the scripts use.
	static void Load(string scene)
	{
		// Each load builds the main camera, which Camera.main finds by its MainCamera tag, and the
		// back object again, because the old scene's objects were removed before Load ran.
		Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
		Make("back").AddComponent<backBtnScript>();
		switch (scene)
		{
			case "HomeScene":
				Button("playBtn", 0, 1);
				Button("leaderBoard", 0, -1);
				var sound = Add<soundBtnClickScript>("soundBtn", 3, -3);
				(sound.on, sound.off, sound.btnClickSound) = (Make("soundOn", sound.gameObject, 3, -3), Make("soundOff", sound.gameObject, 3, -3), click);
				var music = Add<musicPlayerScript>("musicPlayer");
				music.musicList = new[] { Make("menuMusic", music.gameObject), Make("gameMusic", music.gameObject) };
				break;
			case "LevelSelectScene":
				for (int i = 0; i < 46; i++)
				{
					// Plates go eight to a row: x = column - 3.5 runs from -3.5 to 3.5, and y = 3
					// - row. For example, i = 9 puts plate "10" at -2.5,2, and that name is what a
					// click command targets.
					float x = i % 8 - 3.5f, y = 3 - i / 8;
					var level = Add<levelBtnClick_Script_NGUI>("" + (i + 1), x, y);
					level.gameObject.AddComponent<UISprite>().spriteName = "lockPlate";
					level.gameObject.AddComponent<UIButton>().onClick = level.playLevel;
					level.coins = Enumerable.Range(-1, 3).Select(k => Make("coin", level.gameObject, x + 0.3f * k, y + 0.3f)).ToArray();
					level.woodLabel = Add<UILabel>("wood", x, y - 0.3f, level.gameObject).gameObject;
					level.btnClickSound = click;
				}
				break;
			case "GameScene":
				// The block and the layout are wired first and then taken out of the scene, so
				// they exist only as originals for Instantiate. Its copies get fields such as
				// slackCheese pointed at their own parts.
				GameObject block = Make("cheese"), layout = Make("level");
				block.tag = "cheese";
				block.AddComponent<Rigidbody2D>();
				block.AddComponent<Collider2D>();
				var cheese = block.AddComponent<cheeseScript>();
				(cheese.slackCheese, cheese.freshCheese, cheese.btnClickSound) = (Make("slack", block), Make("fresh", block), click);
				// The ground is 12 by 1 with its top at y -4. The slack block beside it is 1 by 1
				// with its top at -3.
				Add<Collider2D>("ground", 0, -4.5f, layout).size = new Vector2(12, 1);
				Add<Collider2D>("slackBlock", -3, -3.5f, layout).gameObject.tag = "slackCheese";
				// The line is a 12 by 0.5 trigger around y 0. A body whose box comes within 0.01
				// of it touches it and sends it OnTriggerStay2D.
				var line = Add<Collider2D>("line", 0, 0, layout);
				(line.size, line.isTrigger) = (new Vector2(12, 0.5f), true);
				line.gameObject.AddComponent<LineCountManager>();
				var spawner = Add<moveManager>("spawner", 0, 4, layout);
				(spawner.custumObject, spawner.freshCheeseBlock, spawner.btnClickSound) = (spawner.gameObject, block, click);
				spawner.warningAnimation = Add<warningScript>("warning", 0, 5, spawner.gameObject).gameObject;
				spawner.warningAnimation.SetActive(false);
				Engine.Remove(block);
				Engine.Remove(layout);
				Add<LevelManager>("levelManager").levels = Enumerable.Repeat(layout, 46).ToArray();
				Add<textScript>("levelLbl", -4, 4.5f).gameObject.AddComponent<TextMesh>();
				Add<textScript>("CheeseText", 4, 4.5f).gameObject.AddComponent<TextMesh>();
				Button("homeBtn", -6, 4.5f);
				Button("restartBtn", 6, 4.5f);
				// With the main camera at the origin, the corners map to the screen points 100,600
				// and 700,300, the upper half inset by 100 pixels on each side.
				var viewport = Add<UIViewport>("viewport");
				viewport.gameObject.AddComponent<Camera>();
				(viewport.topLeft, viewport.bottomRight) = (Make("topLeft", null, -5, 5).transform, Make("bottomRight", null, 5, 0).transform);
				break;
			case "LevelComplateScene":
				Add<GameOverManager>("gameOver").coins = Enumerable.Range(1, 3).Select(k => Make("coin" + k, null, k - 2, 1)).ToArray();
				Button("homeBtn", -2, -2);
				Button("restartBtn", 0, -2);
				Button("nextBtn", 2, -2);
				Make("ads").AddComponent<chartBoostScript>();
				break;
		}
	}
}
