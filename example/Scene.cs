// The start's scene: what a Unity scene file would hold for the game's scripts, and nothing else.
using UnityEngine;

public static class Scene
{
	public static void Build()
	{
		// Camera uses this 960×640 screen for its aspect of 1.5 and for mapping screen points to
		// the world.
		Screen.width = 960;
		Screen.height = 640;
		GameObject postolje = Make("Postolje", null, -6.5f, 26.05f, 0);
		// The 1×2×1 box is the doll's only collider, so rays from a camera can hit the doll only
		// through this child.
		Make("DevojkaHolder", postolje, -6.5f, 26.05f, 0).AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		Make("HolderPozadine", null, -6.5f, 27.19028f, 5);
		// A perspective camera with field of view 18, 10 units in front of the doll on z.
		// RotateGirl gets it as thisCamera.
		GameObject holder = Make("holder kamere", null, -6.5f, 26.9478f, -10);
		Camera camera = holder.AddComponent<Camera>();
		camera.fieldOfView = 18;
		holder.AddComponent<RotateGirl>().thisCamera = camera;
		// An orthographic camera at the origin, 1 unit in half height, set as Camera.main.
		Camera.main = Make("Main Camera", null, 0, 0, -10).AddComponent<Camera>();
		Camera.main.orthographic = true;
		Camera.main.orthographicSize = 1;

		GameObject pokloni = Make("Pokloni");
		pokloni.AddComponent<Pokloni>();
		// Animation.Move fires an event when the clip passes its time. A forward run fires
		// CloseEvent on reaching 0.5 s, but it never fires OpenEvent at 0, which only a backward
		// run to the start crosses.
		Clip(pokloni, "Inapp izlazi", 0.5f, "OpenEvent", 0).AddEvent(new AnimationEvent { functionName = "CloseEvent", time = 0.5f });
		foreach (string name in new[] { "Item1", "Item2", "Item3", "Kartica pokloni_0" })
		{
			// Each child gets a Renderer, whose enabled flag and material Show and the tests read.
			// "Kartica pokloni_0" is the one reported as the clock.
			Make(name, pokloni).AddComponent<Renderer>();
		}
		// Both texts are 2 wide. The heights 0.4 and 0.3 bound the font size that AdjustFontSize
		// picks.
		Text(pokloni, "textGore", 0.4f);
		Text(pokloni, "textDole", 0.3f);

		GameObject sound = Make("SoundManager");
		SoundManager soundManager = sound.AddComponent<SoundManager>();
		soundManager.popout = Make("Popout", sound).AddComponent<AudioSource>();
		soundManager.click = Make("Click", sound).AddComponent<AudioSource>();

		// Buy sits under a parent named Item, which carries QuadItem.
		GameObject buy = Make("Buy", Make("Item"));
		buy.transform.parent.gameObject.AddComponent<QuadItem>();
		buy.AddComponent<Buy>();
		buy.AddComponent<Renderer>();
		// Both clips last 0.3 s and have their event at the end, so it fires on the frame that
		// reaches 0.3 s.
		Clip(buy, "Kliknut", 0.3f, "KliknutAnimacijaGotova", 0.3f);
		Clip(buy, "Sklanja se", 0.3f, "SklanjaSeAnimacijaGotova", 0.3f);
		Make("Cena", buy).AddComponent<Renderer>();

		GameObject reset = Make("ResetDugmici");
		reset.AddComponent<ResetDugmici>();
		// The event at 0 fires only when the clip runs backward to its start, as "reverse" does.
		Clip(reset, "Reset idugmici izlaze", 0.5f, "DisableResetButton", 0);

		// Parser is added last, so on the first frame Engine runs its Start after every other
		// behaviour's Start. Every component's Awake has already run inside AddComponent.
		Make("Parser").AddComponent<Parser>();
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, z);
		if (parent != null) gameObject.transform.parent = parent.transform;
		return gameObject;
	}

	static AnimationClip Clip(GameObject gameObject, string name, float length, string functionName, float time)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		clip.AddEvent(new AnimationEvent { functionName = functionName, time = time });
		(gameObject.animation ?? gameObject.AddComponent<Animation>()).AddClip(clip, name);
		return clip;
	}

	static void Text(GameObject parent, string name, float height)
	{
		GameObject text = Make(name, parent);
		text.AddComponent<TextMesh>();
		text.AddComponent<Renderer>();
		text.AddComponent<BoxCollider>().size = new Vector3(2, height, 0.1f);
	}
}
