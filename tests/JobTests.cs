/*
 * Drives the game's behaviours one frame at a time through Application.RunFrame, in levels built
 * by Program.Load or on objects made by hand, and checks GUI's lines, the level asked for, and
 * transform, animator and audio numbers. The constructor resets the shared static state before
 * each test. Its Frame, unlike Program's, neither holds touches over frames nor loads a requested
 * level, so the old level keeps running.
 */
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time over the stand-in's static state; the levels are the
// example's, as the program builds them.
public class JobTests {

	/// <summary>
	/// xUnit builds a new instance per test, so this runs first every time; the level name starts
	/// null so a test can tell whether a load was asked for.
	/// </summary>
	public JobTests() {
		GameObject.all.Clear();
		Input.touches = new Touch[0];
		Input.keysHeld.Clear();
		Input.buttonsDown.Clear();
		Screen.width = 1280;
		Screen.height = 720;
		Time.deltaTime = .02f;
		Application.loadedLevelName = null;
	}

	static void Frame(params Touch[] touches) {
		Input.touches = touches;
		Application.RunFrame();
	}

	static Touch Tap(float x, float y) {
		return Program.Touch(x, y, TouchPhase.Ended);
	}

	[Fact]
	public void MenuTargetButtonsLoadTheirLevels() {
		Program.Load("Main Menu");
		Frame();
		// At 1280 x 720 the logo has 10% margins, 80% width and 20% height; the buttons are 30% by
		// 15%, at 45% and 70% down.
		Assert.Equal(new[] { "logo (128, 72, 1024, 144)", "Takeoff! (128, 324, 384, 108)", "About (128, 504, 384, 108)" }, GUI.drawn);
		Frame(Tap(300, 340));
		Frame(Tap(300, 340));
		Assert.Equal("Freeflight", Application.loadedLevelName);
		// The menu object is still here, as this Frame loads nothing, yet once it has asked for a
		// level it draws nothing.
		Frame();
		Assert.Empty(GUI.drawn);

		Program.Load("Main Menu");
		Frame(Tap(300, 340));
		// (300, 160) is GUI y 560, where About sits in the first set; in the second set it picks
		// UserFreeflight.
		Frame(Tap(300, 160));
		Assert.Equal("UserFreeflight", Application.loadedLevelName);
	}

	[Fact]
	public void MenuAboutPageAndEscape() {
		Program.Load("Main Menu");
		Input.keysHeld.Add(KeyCode.Escape);
		Frame();
		Assert.Equal(-1, Program.menu.buttonSet);
		Input.keysHeld.Clear();
		Frame(Tap(300, 160));
		Frame();
		Assert.Equal(new[] { "about page (128, 72, 1024, 576)" }, GUI.drawn);
		Input.keysHeld.Add(KeyCode.Escape);
		Frame();
		Assert.Equal(-1, Program.menu.buttonSet);
		Assert.Contains("Takeoff! (128, 324, 384, 108)", GUI.drawn);
	}

	[Fact]
	public void BackButtonLoadsTheMainMenuOnEscape() {
		new GameObject("Back").AddComponent<BackButton>();
		Frame();
		Assert.Null(Application.loadedLevelName);
		Input.keysHeld.Add(KeyCode.Escape);
		Frame();
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void InstructionsShowUntilTheFirstTouchOrClick() {
		new GameObject("Instructions").AddComponent<FirstTimeUserTarget>().instructionsTex = new Texture2D();
		Frame();
		// The texture's name is empty, so its line starts with a space; the rect fills the screen.
		Assert.Equal(new[] { " (0, 0, 1280, 720)" }, GUI.drawn);
		Frame(Program.Touch(5, 5, TouchPhase.Began));
		Frame();
		Assert.Empty(GUI.drawn);

		GameObject.all.Clear();
		new GameObject("Instructions").AddComponent<FirstTimeUserTarget>().instructionsTex = new Texture2D();
		Input.buttonsDown.Add("Fire1");
		Frame();
		Input.buttonsDown.Clear();
		Frame();
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void PlacerMovesToTheViewportRaysHit() {
		new GameObject("Camera").AddComponent<Camera>().orthographicSize = 1;
		GameObject target = new GameObject("Target");
		target.transform.localPosition = new Vector3(1, .5f, 5);
		target.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
		ViewportRaycastPlacer hits = new GameObject("Hits").AddComponent<ViewportRaycastPlacer>();
		hits.xPos = .75f;
		hits.yPos = .75f;
		ViewportRaycastPlacer misses = new GameObject("Misses").AddComponent<ViewportRaycastPlacer>();
		misses.xPos = .25f;
		misses.yPos = .75f;
		Frame();
		// The hitting ray starts at (0.25 x 3.56, 0.25 x 2) = (0.89, 0.5), inside the box's
		// 0.5..1.5 by 0..1 span, and enters at z 4.5; the other starts at x -0.89, misses, and
		// stays at the origin.
		Assert.Equal("(0.89, 0.5, 4.5)", hits.transform.position.ToString());
		Assert.Equal("(0, 0, 0)", misses.transform.position.ToString());
	}

	[Fact]
	public void CollectiveLiftsWithinItsLimitsAndSpringsBack() {
		Program.Load("Freeflight");
		Program.Play("Touch the lever", 1, Program.Touch(100, 180, TouchPhase.Began));
		Program.Play("Drag it past the top", 10, Program.Touch(100, 700, TouchPhase.Moved));
		// (100, 700) maps to about y 0.94, yet the lever stops at 0.8.
		Assert.Equal(.8f, Program.collective.localPosition.y, 4);
		float height = Program.heli.transform.localPosition.y;
		Assert.Equal(52, height, 2);
		Program.Play("Let go", 3, Tap(100, 700));
		Assert.Equal(-.5f, Program.collective.localPosition.y);
		Assert.Equal(height, Program.heli.transform.localPosition.y);

		Program.Load("Freeflight");
		Program.Play("Touch the lever", 1, Program.Touch(100, 180, TouchPhase.Began));
		Program.Play("Drag it past the bottom", 10, Program.Touch(100, 10, TouchPhase.Moved));
		// (100, 10) maps to about y -0.97, below the lever's stop at -0.8, and the craft never
		// leaves the ground.
		Assert.Equal(-.8f, Program.collective.localPosition.y, 4);
		Assert.Equal(0, Program.heli.transform.localPosition.y);
	}

	[Fact]
	public void CyclicTurnsMovesAndBanksOnlyWhenAirborne() {
		// The viewport is now 3.33 wide, so (821, 150) still lands on the Cyclic's centre and
		// (900, 75) is at (1.33, -0.75).
		Screen.width = 1000;
		Screen.height = 600;
		Program.Load("Freeflight");
		Program.heli.transform.localPosition = new Vector3(0, 1, 0);
		Program.Play("Touch the stick", 1, Program.Touch(821, 150, TouchPhase.Began));
		Program.Play("Push it", 2, Program.Touch(900, 75, TouchPhase.Moved));
		Assert.Equal(100, Program.heli.turning, 3);
		Assert.Equal(-75, Program.heli.acceleration, 3);
		Assert.Equal(3.75f, Program.heli.cyclicRotatorTransform.localEulerAngles.z, 3);
		Assert.True(Program.heli.transform.localEulerAngles.y > 5);
		Assert.True(Program.heli.transform.localPosition.x < -4);
		Assert.True(Program.heli.copterTilter.localEulerAngles.z < -1);
		Assert.Equal(1, Program.heli.animator.GetFloat("altitude"));

		Program.Load("Freeflight");
		Program.heli.transform.Find("HindTilter").localEulerAngles = new Vector3(-90, 0, 0);
		Program.Play("Touch the stick", 1, Program.Touch(821, 150, TouchPhase.Began));
		Program.Play("Push it", 2, Program.Touch(900, 75, TouchPhase.Moved));
		Assert.Equal("(0, 0, 0)", Program.heli.transform.localPosition.ToString());
		Assert.Equal(0, Program.heli.transform.localEulerAngles.y);
		Assert.Equal(0, Program.heli.copterTilter.localEulerAngles.z);
	}

	[Fact]
	public void RotorSoundFadesOnTakeoffAndLanding() {
		Transform craft = new GameObject("Hind").transform;
		GameObject rotor = new GameObject("Rotor sound");
		AudioSource source = rotor.AddComponent<AudioSource>();
		HindSoundManager manager = rotor.AddComponent<HindSoundManager>();
		manager.audioSource = source;
		manager.hindTransform = craft;
		manager.volumeNoOfSeconds = 1;
		manager.pitchNoOfSeconds = 2;
		source.volume = 0;
		source.pitch = .25f;
		Time.deltaTime = .5f;
		craft.localPosition = new Vector3(0, 1, 0);
		Frame();
		Frame();
		// 0.5 and 0.4375 match one 0.5 s step: volume at 1 per volumeNoOfSeconds (1 s), pitch by
		// 0.75 per pitchNoOfSeconds (2 s), 0.25 + 0.1875.
		Assert.Equal(.5f, source.volume);
		Assert.Equal(.4375f, source.pitch);
		for (int i = 0; i < 5; i++) {
			Frame();
		}
		Assert.Equal(1, source.volume);
		Assert.Equal(1, source.pitch);

		craft.localPosition = new Vector3(0, 0, 0);
		Frame();
		Frame();
		Assert.Equal(.5f, source.volume);
		// Back on the ground both fall by those steps: 1 - 0.5 and 1 - 0.1875.
		Assert.Equal(.8125f, source.pitch);
	}

	[Fact]
	public void ShadowTakesTheParentsGroundPositionAndYaw() {
		Transform craft = new GameObject("Hind").transform;
		craft.localPosition = new Vector3(1, 2, 3);
		craft.localEulerAngles = new Vector3(10, 45, 5);
		DropShadowHeightClap shadow = new GameObject("Shadow").AddComponent<DropShadowHeightClap>();
		shadow.shadowsParent = craft;
		shadow.transform.localPosition = new Vector3(0, -1, 0);
		Frame();
		// The shadow takes the craft's x and z but keeps its own y of -1, and of the three angles
		// keeps only the yaw.
		Assert.Equal("(1, -1, 3)", shadow.transform.position.ToString());
		Assert.Equal("(0, 45, 0)", shadow.transform.localEulerAngles.ToString());
	}
}
