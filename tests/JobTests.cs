/*
 * xUnit tests that drive the scene through Program.Run commands and direct Engine.Frame calls,
 * then check the doll, the camera, the gifts panel, the buy badge, the reset buttons and font
 * sizing. The constructor gives each test a fresh scene: it clears Engine's objects and coroutines
 * and Pokloni's static item list, then builds the scene again. Its closing "release" runs the
 * first frame, where every Start runs and Parser opens the gifts panel. Expected values are worked
 * from scene constants such as the 960×640 screen and the field of view of 18.
 */
using System;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time, each from a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	public JobTests()
	{
		Engine.Clear();
		Pokloni.listItem.Clear();
		Scene.Build();
		// "photo off" resets the static flag a previous test may have left on.
		Run("photo off", "release");
	}

	static void Run(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	/// <summary>
	/// Unlike Program's frames, these do not sleep, so many frames run quickly.
	/// </summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame(1f / 60);
	}

	static Transform Get(string name)
	{
		return GameObject.Find(name).transform;
	}

	[Fact]
	public void PressAndDragOnTheDollTurnsIt()
	{
		Transform doll = Get("Postolje");
		Run("press 10 10", "drag 110 10", "release");
		Assert.Equal(0, doll.rotation.z);
		Run("press 480 320", "drag 580 320", "release");
		// Euler(0, -90, 0).y is sin(-45°) = -0.7071, so the expected turn is 100 / 1.5 × -0.7071 ×
		// 0.75 ≈ -35.355 degrees, checked to three decimals.
		Assert.Equal(100 / 1.5 * Quaternion.Euler(0, -90, 0).y * 0.75, 360 / Math.PI * Math.Atan2(doll.rotation.z, doll.rotation.w), 3);
	}

	[Fact]
	public void DoubleTapPutsTheViewBack()
	{
		Camera camera = Get("holder kamere").GetComponent<Camera>();
		Get("holder kamere").GetComponent<RotateGirl>().Target = new Vector3(-6.5f, 26.5f, -10);
		Frames(120);
		Get("Postolje").position = new Vector3(-6, 26.2f, 0);
		camera.fieldOfView = 12;
		Run("press 480 320");
		// The first press is held 200 ms and is expected not to count as a tap. Only the next two
		// taps are expected to put the view back to 18 and the doll to x -6.5.
		Thread.Sleep(200);
		Run("release", "press 480 320", "release");
		Assert.Equal(12, camera.fieldOfView);
		Run("press 480 320", "release");
		Assert.Equal(18, camera.fieldOfView);
		Assert.Equal(-6.5f, Get("Postolje").position.x);
		Frames(1200);
		float holder = Get("holder kamere").position.y;
		Assert.InRange(holder, 26.8978f, 26.9478f);
		// The ratio is (26.9478 - 26.36067) / (27.19028 - 26.99893) ≈ 3.068, so the background is
		// expected to drop about a third as far as the camera holder.
		Assert.Equal(27.19028 - (26.9478 - holder) / ((26.9478 - 26.36067) / (27.19028 - 26.99893)), Get("HolderPozadine").position.y, 4);
		camera.fieldOfView = 12;
		Run("press 480 320", "release");
		// Taps just over 60 s apart are expected not to pair, so this test takes over a minute.
		Thread.Sleep(60200);
		Run("press 480 320", "release");
		Assert.Equal(12, camera.fieldOfView);
	}

	[Fact]
	public void PinchZoomsOnlyInPhotoMode()
	{
		Camera camera = Get("holder kamere").GetComponent<Camera>();
		for (int mode = 0; mode < 2; mode++)
		{
			Assert.Equal(18, camera.fieldOfView);
			// The fingers start 560 px apart and spread 20 px a frame to 1340. The pass without
			// photo mode must leave 18. The "release" ends the touches, so the photo-mode pass
			// begins afresh.
			for (int i = 0; i < 40; i++) Run("touch " + (200 - 10 * i) + " 320 " + (760 + 10 * i) + " 320");
			Run("release", "photo on");
		}
		Assert.InRange(camera.fieldOfView, 10.0001f, 10.5f);
	}

	[Fact]
	public void TwoFingerDragMovesTheDollInPhotoMode()
	{
		Transform doll = Get("Postolje");
		Run("photo on", "touch 380 320 580 320", "touch 440 330 640 330", "touch 500 340 700 340", "touch 530 350 730 350", "touch 560 360 760 360");
		Assert.Equal(-6.5 + 60 * 0.003125 * 18 / 21, doll.position.x, 4);
		Assert.Equal(26.05 + 20 * 0.003125 * 18 / 21, doll.position.y, 4);
		float x = doll.position.x, y = doll.position.y;
		Run("touch 900 380 1100 380");
		Assert.Equal(x, doll.position.x);
		Assert.True(doll.position.y > y);
	}

	static void AssertPanel(string top, int topSize, string bottom, int bottomSize, bool clock, params string[] items)
	{
		Transform pokloni = Get("Pokloni");
		TextMesh gore = pokloni.FindChild("textGore").gameObject.TextMesh(), dole = pokloni.FindChild("textDole").gameObject.TextMesh();
		// The four values are compared as one array, so a mismatch shows all of them.
		Assert.Equal(new object[] { top, topSize, bottom, bottomSize }, new object[] { gore.text, gore.fontSize, dole.text, dole.fontSize });
		Assert.Equal(clock, pokloni.FindChild("Kartica pokloni_0").renderer.enabled);
		for (int i = 0; i < 3; i++) Assert.Equal(items[i], pokloni.FindChild("Item" + (i + 1)).renderer.material.name);
	}

	[Fact]
	public void GiftsPanelOpensWithTheNextSetsThenFreesTheInterface()
	{
		AssertPanel("Great new items!", 250, "", 0, false, "haljina1", "suknja1", "cipele1");
		Assert.True(Parser.isInterfaceBusy);
		Run("send Pokloni ClosePokloni");
		Frames(60);
		AssertPanel("More items", 400, "coming ....", 300, true, "haljina2", "majica1", "torba1");
		Assert.True(Parser.isInterfaceBusy);
		Run("send Pokloni ClosePokloni");
		Frames(60);
		// No third set is expected, so the panel stays closed with its clip rewound and the last
		// set still shown.
		Assert.False(Parser.isInterfaceBusy);
		Assert.Equal(0, Get("Pokloni").animation["Inapp izlazi"].normalizedTime);
		Assert.False(Get("Pokloni").GetComponent<Pokloni>().setNextMaterials());
		AssertPanel("More items", 400, "coming ....", 300, true, "haljina2", "majica1", "torba1");
	}

	[Fact]
	public void FontGoesToBothTexts()
	{
		Run("font Arial");
		foreach (string name in new[] { "textGore", "textDole" })
		{
			Assert.Equal("Arial", Get("Pokloni").FindChild(name).gameObject.TextMesh().font.name);
			Assert.Equal("Arial", Get("Pokloni").FindChild(name).renderer.material.name);
		}
	}

	[Fact]
	public void BuyBadgeFreesTheInterfaceThenHidesItself()
	{
		Run("play Buy Kliknut");
		// A 0.3 s frame brings the 0.3 s clip to its end and fires its end event in that frame.
		Engine.Frame(0.3f);
		Assert.False(Parser.isInterfaceBusy);
		Run("play Buy Sklanja se");
		Engine.Frame(0.3f);
		// The badge is expected to hide only between 0.34 s and 0.36 s after the play, after the
		// clip's end event at 0.3 s.
		Engine.Frame(0.04f);
		Assert.True(Get("Buy").renderer.enabled && Get("Cena").renderer.enabled);
		Engine.Frame(0.02f);
		Assert.False(Get("Buy").renderer.enabled || Get("Cena").renderer.enabled);
	}

	[Fact]
	public void ResetButtonsSwitchOffAfterTheirClosingAnimation()
	{
		GameObject reset = Get("ResetDugmici").gameObject;
		reset.SendMessage("DisableResetButton");
		Engine.Frame(0.1f);
		Assert.True(reset.activeSelf);
		Run("reverse ResetDugmici Reset idugmici izlaze");
		// The reversed clip starts at 0.99999 × 0.5 = 0.499995 s, so this frame reaches 0 and
		// fires DisableResetButton. The object is still expected to go inactive only on the next
		// frame.
		Engine.Frame(0.5f);
		Assert.True(reset.activeSelf);
		Engine.Frame(0.01f);
		Assert.False(reset.activeSelf);
	}

	[Fact]
	public void AdjustFontSizeFitsTheLongerSideOfTheBox()
	{
		TextMesh text = Get("Pokloni").FindChild("textGore").gameObject.TextMesh();
		text.text = "Great new items!";
		text.AdjustFontSize(true, true);
		// These sizes hold for characterSize 0.01. A glyph is then 0.001 high and 0.0005 wide, so
		// width gives 2 / (16 × 0.0005) = 250 and height gives 0.4 / 0.001 = 400, and the smaller
		// is kept.
		Assert.Equal(250, text.fontSize);
		text.text = "More\nitems";
		text.AdjustFontSize(true, true);
		// The longest line has 5 characters over 2 lines: width gives 800 and height gives 0.4 /
		// 0.002 = 200.
		Assert.Equal(200, text.fontSize);
		text.text = "";
		text.AdjustFontSize(true, true);
		Assert.Equal(200, text.fontSize);
	}
}
