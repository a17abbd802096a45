// The host's commands, one a line: what a player's finger, the physics and the keyboard would do,
// and a look at the screen. The tests drive the same class.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Facebook.Unity.Example;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

public class Commands
{
	readonly TextWriter output;

	public Commands(TextWriter output)
	{
		this.output = output;
		Engine.Out = output;
	}

	/// <summary>Loads the first scene and runs the start.</summary>
	public void Start(string scene)
	{
		Scenes.Register();
		Application.LoadLevelAsync(scene);
		Engine.Run(2f);
	}

	public void Run(string line)
	{
		output.WriteLine("> " + line);
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
			case "wait": Engine.Run(Number(argument)); break;
			case "tap": Tap(argument); break;
			case "drag": Drag(Number(argument)); break;
			case "hit": Hit(int.Parse(argument)); break;
			case "miss": Miss(); break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(argument));
				Engine.Frame();
				Engine.Frame();
				break;
			case "click":
				if (!MenuBase.Click(argument))
					output.WriteLine("no button '" + argument + "' is shown");
				break;
			case "show": Show(); break;
			case "": break;
			default: output.WriteLine("commands: wait S, tap NAME, drag DEG, hit N, miss, key NAME, click LABEL, show"); break;
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		var eventSystem = Object.FindObjectOfType(typeof(EventSystem)) as EventSystem;
		if (target == null || !eventSystem.Tap(target))
			output.WriteLine("'" + name + "' is not on the screen");
		Engine.Frame();
	}

	/// <summary>A finger down on the ring, round its centre by the given degrees, and up.</summary>
	void Drag(float degrees)
	{
		Transform ring = (Object.FindObjectOfType(typeof(BrickContainer)) as BrickContainer).transform;
		Vector3 centre = Camera.main.WorldToScreenPoint(ring.position);
		int steps = Math.Max(6, (int)Math.Abs(degrees / 5f));
		Vector2 previous = Vector2.zero;
		for (int i = 0; i <= steps + 1; i++)
		{
			float angle = (-90f + degrees * Math.Min(i, steps) / steps) * Mathf.Deg2Rad;
			Vector2 finger = (Vector2)centre + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * 300f;
			TouchPhase phase = i == 0 ? TouchPhase.Began : i > steps ? TouchPhase.Ended : TouchPhase.Moved;
			Input.SetMouse(finger, phase != TouchPhase.Ended);
			Input.SetTouches(new Touch { position = finger, deltaPosition = i == 0 ? Vector2.zero : finger - previous, phase = phase });
			previous = finger;
			Engine.Frame();
		}
	}

	/// <summary>The ball bounces off brick N: the physics' OnCollisionExit2D.</summary>
	void Hit(int index)
	{
		Brick brick = (Object.FindObjectOfType(typeof(BrickContainer)) as BrickContainer).bricks[index];
		var collision = new Collision2D { contacts = new[] { new ContactPoint2D { point = brick.transform.position } } };
		brick.gameObject.SendMessage("OnCollisionExit2D", collision);
		Engine.Frame();
	}

	/// <summary>The ball falls out of the ring into the out-of-bounds trigger.</summary>
	void Miss()
	{
		var ball = Object.FindObjectOfType(typeof(Ball)) as Ball;
		ball.gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("OutOfBounds").GetComponent<Collider2D>());
		Engine.Frame();
	}

	/// <summary>Every visible text with its object's name, then the game state and the time scale.</summary>
	void Show()
	{
		foreach (TMP_Text text in Engine.Objects.Select(o => o.GetComponent<TMP_Text>()).Where(t => t != null))
			if (Visible(text.transform) && !string.IsNullOrEmpty(text.text))
				output.WriteLine("  " + text.name + ": " + text.text + " [" + text.font.name + "]");
		output.WriteLine("  state: " + Game.Controller.GameState + ", time scale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
	}

	static bool Visible(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			if (!t.gameObject.activeInHierarchy)
				return false;
			Canvas canvas = t.GetComponent<Canvas>();
			CanvasGroup group = t.GetComponent<CanvasGroup>();
			if ((canvas != null && !canvas.enabled) || (group != null && group.alpha <= 0f))
				return false;
		}
		return true;
	}
}
