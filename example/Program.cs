// The start: the Unity player's part. It builds the scene, reads commands from standard input, one a line, turns
// them into input and runs frames of 1/60 s, paced to the clock. README.md lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// FrameTime is about 0.0167 s. "wait" turns seconds into frames with it, so "wait 1" runs
	/// Round(1 / 0.0167) = 60 frames.
	/// </summary>
	const float FrameTime = 1f / 60;
	/// <summary>
	/// Finger points of the previous frame. Frame compares their count with the new points to tell
	/// a touch that begins from one that continues.
	/// </summary>
	static Vector2[] fingers = new Vector2[0];

	/// <summary>
	/// One frame runs before any command is read, so every behaviour's Start has run. Parser's
	/// Start opens the gifts panel in that frame.
	/// </summary>
	public static void Main()
	{
		Scene.Build();
		Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	public static void Run(string line)
	{
		// Runs of spaces count as one. A blank or all-space line has no words and does nothing.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// The words from the third on, joined, form a clip name that may hold spaces: "play Buy
		// Sklanja se" gives object "Buy" and clip "Sklanja se".
		string rest = string.Join(" ", words.Skip(2));
		try
		{
			switch (words[0])
			{
				case "press":
				case "drag":
					// Press and drag both set the position and hold the button. GetMouseButtonDown
					// is true only on the first held frame, because Engine.Frame copies mouseHeld
					// into heldBefore at each frame's end.
					Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
					Input.mouseHeld = true;
					Frame();
					break;
				case "release":
					Input.mouseHeld = false;
					Frame();
					break;
				case "touch":
					// Exactly two fingers. Any frame run by another command passes no points,
					// which ends the touches, so the next "touch" begins afresh.
					Frame(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])));
					break;
				case "photo":
					// Any word other than "on" turns photo mode off. No frame runs.
					MyPlayer.isInPhotoMode = words[1] == "on";
					break;
				case "send":
					// The object name is every word between the command and the last word, which
					// is the message: "send Pokloni ClosePokloni" finds "Pokloni".
					Find(string.Join(" ", words.Skip(1).Take(words.Length - 2))).SendMessage(words.Last());
					break;
				case "play":
				case "reverse":
					Animation animation = Find(words[1]).animation;
					// "reverse" runs the clip backward at speed -1 from just short of its end.
					// "play" runs it forward from 0.
					animation[rest].normalizedTime = words[0] == "play" ? 0 : 0.99999f;
					animation[rest].speed = words[0] == "play" ? 1 : -1;
					animation.Play(rest);
					break;
				case "target":
					Find("holder kamere").GetComponent<RotateGirl>().Target = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "font":
					string name = string.Join(" ", words.Skip(1));
					// The material gets the same name as the font, so Show and the tests can read
					// the font's name from either.
					Find("Pokloni").GetComponent<Pokloni>().setFont(new Font { name = name, material = new Material { name = name } });
					break;
				case "wait":
					// "wait 0.5" gives 0.5 / 0.0167 = 30 frames. A time under half a frame rounds
					// to 0 and runs none.
					for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0; frames--) Frame();
					break;
				case "show":
					Show();
					break;
				default:
					// An unknown command becomes a FormatException, so it gets the same reply as a
					// bad number.
					throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is KeyNotFoundException)
		{
			// Missing words, unparsable numbers, unknown objects and unknown clip names are all
			// reported here and the program goes on. Other exceptions are not caught.
			Console.WriteLine("can't read: " + line);
		}
	}

	static float Number(string word)
	{
		// The invariant culture makes "0.5" parse the same under every locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static GameObject Find(string name)
	{
		// A missing object becomes a FormatException, so Run reports it instead of failing later
		// on null.
		return GameObject.Find(name) ?? throw new FormatException();
	}

	// One frame; two fingers where points are given: Began where they were not down the frame before, else Moved or Stationary.
	static void Frame(params Vector2[] points)
	{
		// With no points after two: not down, so every touch is Began and has zero delta. With two
		// after two: delta is the move since the last frame, and the phase is Moved or Stationary.
		bool down = fingers.Length == points.Length;
		Input.touches = points.Select((p, i) => new Touch
		{
			position = p,
			deltaPosition = down ? p - fingers[i] : Vector2.zero,
			deltaTime = FrameTime,
			phase = !down ? TouchPhase.Began : (p - fingers[i]).magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary
		}).ToArray();
		fingers = points;
		Engine.Frame(FrameTime);
		// Sleeps 16 ms without counting the frame's own work, so the pace is only near 60 frames a
		// second.
		Thread.Sleep(16);
	}

	static void Show()
	{
		Transform doll = Find("Postolje").transform, pokloni = Find("Pokloni").transform, buy = Find("Buy").transform;
		TextMesh top = pokloni.FindChild("textGore").gameObject.TextMesh(), bottom = pokloni.FindChild("textDole").gameObject.TextMesh();
		AnimationState clip = pokloni.animation["Inapp izlazi"];
		// The turn is 2·atan2(z, w) in degrees, the angle of a turn about z alone: 90° about z
		// gives z = w = 0.7071, atan2 = π/4, so 90.
		Print("doll: position ({0}, {1}, {2}), turn {3}", doll.position.x, doll.position.y, doll.position.z, 360 / Math.PI * Math.Atan2(doll.rotation.z, doll.rotation.w));
		Print("camera: fieldOfView {0}, holder y {1}, background y {2}", Find("holder kamere").GetComponent<Camera>().fieldOfView, Find("holder kamere").transform.position.y, Find("HolderPozadine").transform.position.y);
		Print("photo mode: {0}", MyPlayer.isInPhotoMode);
		Print("gifts panel: busy {0}, clock shown {1}, clip {2} at speed {3}", Parser.isInterfaceBusy, pokloni.FindChild("Kartica pokloni_0").renderer.enabled, clip.normalizedTime, clip.speed);
		Print("  top \"{0}\" size {1}, bottom \"{2}\" size {3}, font {4}", top.text, top.fontSize, bottom.text, bottom.fontSize, top.font == null ? "none" : top.font.name);
		// The material names of Item1 to Item3, or "none" where no material is set.
		Print("  items {0}", string.Join(", ", new[] { "Item1", "Item2", "Item3" }.Select(i => pokloni.FindChild(i).renderer.material == null ? "none" : pokloni.FindChild(i).renderer.material.name)));
		Print("buy badge shown {0}, Cena shown {1}", buy.renderer.enabled, buy.GetChild(0).renderer.enabled);
		// GameObject.Find skips inactive objects, so this reports False once ResetDugmici is
		// switched off.
		Print("reset buttons active {0}", GameObject.Find("ResetDugmici") != null);
	}

	static void Print(string format, params object[] values)
	{
		// Floats and doubles print with three decimals (18 gives "18.000"). Other values print as
		// they are.
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, format, values.Select(v => v is float || v is double ? string.Format(CultureInfo.InvariantCulture, "{0:F3}", v) : v).ToArray()));
	}
}
