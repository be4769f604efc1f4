// The start: does the host's part for level 1 (frame loop, touches, gestures, buttons, screen) from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	const string Usage = "commands: wait S | draw NAME [x y ...] | press METHOD [I] | quit";

	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.WriteLine(Usage);
		Start();
		Print();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Run(line);
	}

	public static void Start()
	{
		Engine.levels[1] = Scene.Build;
		Engine.LoadLevel(1);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			if (words[0] == "wait") Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
			else if (words[0] == "draw") Draw(words[1], words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray());
			else if (words[0] == "press") Press(words[1], words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
			else throw new FormatException();
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			Console.WriteLine(Usage);
			return;
		}
		Print();
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Engine.Step); i > 0 && !Engine.quit; i--) Engine.Frame();
	}

	// Touch down, a stroke through the screen points, then release, in the frame of which the recogniser names the gesture.
	public static void Draw(string gesture, float[] points)
	{
		if (points.Length < 4) points = new float[] { 300, 600, 360, 640, 420, 600 };
		Input.mouseDown = true;
		Input.touchCount = 1;
		for (int i = 0; i + 1 < points.Length; i += 2)
		{
			Input.touch = new Touch { position = new Vector2(points[i], points[i + 1]), phase = TouchPhase.Moved };
			Engine.Frame();
			Input.mouseDown = false;
		}
		var recognized = new PointCloudGesture { RecognizedTemplate = new PointCloudGestureTemplate { name = gesture } };
		GameObject.FindGameObjectWithTag("GestureDis").SendMessage("OnCustomGesture", recognized);
		Input.touchCount = 0;
		Input.mouseUp = true;
		Engine.Frame();
		Input.mouseUp = false;
	}

	// As a UI button does: the public method of that name on the menu, game or shop object.
	public static void Press(string method, object[] args)
	{
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethod(method);
			if ((b is PlayingMenuControl || b is GameControl || b is ShopControl) && m != null)
			{
				m.Invoke(b, args);
				Engine.Frame();
				return;
			}
		}
		throw new FormatException();
	}

	static void Print()
	{
		Console.WriteLine("t={0:0.00} state={1} score={2} best={3} money={4} timeScale={5}",
			Time.time, GameControl.gamestate, GameControl.score, GameControl.BestScore, GameControl.Money, Time.timeScale);
		foreach (SpriteRenderer r in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.sprite != null))
			Console.WriteLine("  {0} {1} {2}", r.name, r.sprite.name, r.transform.position);
		foreach (UISprite s in UnityEngine.Object.FindObjectsOfType<UISprite>().Where(s => !string.IsNullOrEmpty(s.spriteName)))
			Console.WriteLine("  {0} {1} {2}", s.name, s.spriteName, s.transform.localPosition);
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>())
			Console.WriteLine("  camera {0} rect=({1:0.00}, {2:0.00}, {3:0.00}, {4:0.00}) size={5:0.00}", c.name, c.rect.x, c.rect.y, c.rect.width, c.rect.height, c.orthographicSize);
		foreach (UIPanel p in UnityEngine.Object.FindObjectsOfType<UIPanel>().Where(p => p.alpha == 1))
			Console.WriteLine("  panel {0}", p.name);
	}
}
