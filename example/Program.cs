// Does Unity's part for the scripts, as the levels ("Main Menu", "Freeflight", "UserFreeflight")
// and the player would: builds each level from the real classes, follows Application.LoadLevel,
// runs frames on a 1280x720 screen and plays one session with touches and keys.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static fields hold the current level's objects for Play to report on; Load fills them and sets
/// heli back to null, so the menu level prints no craft details.
/// </summary>
public class Program {
	public static MainMenu menu;
	public static HeliMovement heli;
	public static Transform collective;
	public static Transform shadow;
	public static AudioSource sound;

	/// <summary>
	/// Camera rays and GUI hit tests read Screen, so it is set before the first level loads.
	/// </summary>
	public static void Main() {
		Screen.width = 1280;
		Screen.height = 720;
		Time.deltaTime = 0.02f;
		Load("Main Menu");
		Play("Open the game", 1);
		Play("Tap About", 2, Touch(300, 160, TouchPhase.Ended));
		// GetKey reports a held key every frame, so Escape is cleared right after its step.
		Input.keysHeld.Add(KeyCode.Escape);
		Play("Escape", 2);
		Input.keysHeld.Clear();
		// Touch y runs up from the bottom, so (300, 340) is GUI y 380, inside Takeoff! at (128,
		// 324, 384, 108); the tests expect the same spot on the next buttons to load Freeflight.
		Play("Tap Takeoff!", 2, Touch(300, 340, TouchPhase.Ended));
		Play("Tap Printed Target", 2, Touch(300, 340, TouchPhase.Ended));
		// As a viewport ray, (100, 180) starts at (-1.5, -0.5), the Collective's centre; (1024,
		// 180) likewise lands on the Cyclic's centre.
		Play("Touch the lever", 2, Touch(100, 180, TouchPhase.Began));
		Play("Raise it and hold", 25, Touch(100, 300, TouchPhase.Moved));
		Play("Let go", 5, Touch(100, 300, TouchPhase.Ended));
		Play("Touch the stick", 1, Touch(1024, 180, TouchPhase.Began));
		Play("Push it right and up", 50, Touch(1152, 288, TouchPhase.Moved));
		Play("Let go", 1, Touch(1152, 288, TouchPhase.Ended));
		Play("Touch the lever", 1, Touch(100, 180, TouchPhase.Began));
		Play("Lower it and hold", 40, Touch(100, 40, TouchPhase.Moved));
		Play("Let go", 1, Touch(100, 40, TouchPhase.Ended));
		Input.keysHeld.Add(KeyCode.Escape);
		Play("Escape", 2);
		Input.keysHeld.Clear();
		Play("Tap Takeoff!", 2, Touch(300, 340, TouchPhase.Ended));
		Play("Tap Picture Target", 2, Touch(300, 160, TouchPhase.Ended));
	}

	// Runs frames with these touches: one that began or moved is held still after the first
	// frame, one that ended is gone. Then prints what came back.
	public static void Play(string step, int frames, params Touch[] touches) {
		for (int i = 0; i < frames; i++) {
			Input.touches = touches;
			Frame();
			List<Touch> held = new List<Touch>();
			foreach (Touch touch in touches) {
				// Began and Moved sort before Ended, so they, like Stationary, carry on as
				// Stationary; Ended and Canceled touches are dropped.
				if (touch.phase < TouchPhase.Ended) {
					held.Add(Touch(touch.position.x, touch.position.y, TouchPhase.Stationary));
				}
			}
			touches = held.ToArray();
		}
		// GUI.drawn holds the last frame's lines; if that frame asked for a level, the name is
		// already the new one.
		string line = step + ": " + Application.loadedLevelName + " drew [" + string.Join(", ", GUI.drawn) + "]";
		if (heli != null) {
			line += string.Format(" craft {0} yaw {1:0.#} bank {2:0.#}, lever {3:0.##}, sound {4:0.##}/{5:0.##}, altitude {6:0.##}, shadow {7}",
				heli.transform.localPosition, heli.transform.localEulerAngles.y, heli.copterTilter.localEulerAngles.z, collective.localPosition.y,
				sound.volume, sound.pitch, heli.animator.GetFloat("altitude"), shadow.position);
		}
		Console.WriteLine(line);
	}

	// One frame, then the level that it asked for, as Unity loads it after the frame.
	public static void Frame() {
		// Only a change of name triggers a load, so asking for the level already loaded rebuilds
		// nothing.
		string level = Application.loadedLevelName;
		Application.RunFrame();
		if (Application.loadedLevelName != level) {
			Load(Application.loadedLevelName);
		}
	}

	public static void Load(string level) {
		// Dropping every object stops the old level's behaviours; collective, shadow and sound
		// keep stale values but are read only while heli is set.
		GameObject.all.Clear();
		Application.loadedLevelName = level;
		heli = null;
		// Every other name builds the same flight scene.
		if (level == "Main Menu") {
			menu = new GameObject("Menu").AddComponent<MainMenu>();
			menu.logoTex = Blank("logo");
			menu.aboutPageTex = Blank("about page");
			menu.customGUIStyles = new GUISkin();
			return;
		}
		// The camera's viewport is 3.56 x 2 around it; the controls sit in front of the UI wall.
		Transform camera = Make("Camera", null, 0, 0, 0);
		camera.gameObject.AddComponent<Camera>().orthographicSize = 1;
		// The 4 x 2.2 wall covers the whole viewport behind the controls at z 9, so a ray missing
		// both controls still hits it.
		Transform wall = Box(Make("UI wall", camera, 0, 0, 10), 4, 2.2f);
		collective = Box(Make("Collective", camera, -1.5f, -.5f, 9), .3f, .3f);
		Transform cyclic = Box(Make("Cyclic", camera, 1.07f, -.5f, 9), .4f, .4f);
		Make("Cyclic rotator", cyclic, 0, 0, 0);
		// The placer's centre ray starts at (0, 0, 0) and enters this box at z 4.95, nearer than
		// the wall, so the craft's root is placed there.
		Box(Make("Target", null, 0, 0, 5), 1, 1);
		Transform root = Make("Target root", null, 0, 0, 0);
		ViewportRaycastPlacer placer = root.gameObject.AddComponent<ViewportRaycastPlacer>();
		placer.xPos = .5f;
		placer.yPos = .5f;
		Transform craft = Make("Hind", root, 0, 0, 0);
		Make("HindModel", Make("HindTilter", craft, 0, 0, 0), 0, 0, 0).gameObject.AddComponent<Animator>();
		// Start runs in the first frame, not here, so the fields set below are in place before it.
		heli = craft.gameObject.AddComponent<HeliMovement>();
		heli.cyclicTransform = cyclic;
		heli.collectiveTransform = collective;
		heli.uiWall = wall;
		shadow = Make("Shadow", root, 0, -.5f, 0);
		shadow.gameObject.AddComponent<DropShadowHeightClap>().shadowsParent = craft;
		GameObject rotor = new GameObject("Rotor sound");
		sound = rotor.AddComponent<AudioSource>();
		sound.volume = 0;
		sound.pitch = .25f;
		HindSoundManager soundManager = rotor.AddComponent<HindSoundManager>();
		soundManager.audioSource = sound;
		soundManager.hindTransform = craft;
		soundManager.volumeNoOfSeconds = 1;
		soundManager.pitchNoOfSeconds = 2;
		new GameObject("Instructions").AddComponent<FirstTimeUserTarget>().instructionsTex = Blank("instructions");
		new GameObject("Back").AddComponent<BackButton>();
	}

	public static Touch Touch(float x, float y, TouchPhase phase) {
		Touch touch = new Touch();
		touch.position = new Vector2(x, y);
		touch.phase = phase;
		return touch;
	}

	static Texture2D Blank(string name) {
		Texture2D texture = new Texture2D();
		texture.name = name;
		return texture;
	}

	static Transform Make(string name, Transform parent, float x, float y, float z) {
		Transform transform = new GameObject(name).transform;
		transform.parent = parent;
		transform.localPosition = new Vector3(x, y, z);
		return transform;
	}

	static Transform Box(Transform transform, float width, float height) {
		transform.gameObject.AddComponent<BoxCollider>().size = new Vector3(width, height, .1f);
		return transform;
	}
}
