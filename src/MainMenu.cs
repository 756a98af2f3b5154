/*
 * Runs a three-state menu through buttonSet. State -1 shows the logo with Takeoff and About, state
 * 1 offers two target choices that each load a scene, and state 2 shows the about image. OnGUI
 * draws the current state and changes it on clicks, while Update returns states 1 and 2 to -1
 * while Escape is held. Start sizes every rect as a fraction of the screen size read once, so
 * later changes in screen size are not picked up.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	
	public Texture2D logoTex;
	public GUISkin customGUIStyles;
	
	public int screenWidth;
	public int screenHeight;

	public int buttonSet = -1;

	public float logoWidth;
	public float logoHeight;
	public float logoX;
	public float logoY;

	public float buttonWidth;
	public float buttonHeight;
	public float buttonX;
	public float button1Y;
	public float button2Y;
	
	public Rect aboutImageRect;
	public Texture2D aboutPageTex;
	public Rect logoRect;
	
	public void Start () {
		
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	
		buttonWidth = .3f * screenWidth;
		buttonHeight = .15f * screenHeight;
		buttonX = .1f * screenWidth;
		button1Y = .45f * screenHeight;
		button2Y = .7f * screenHeight;

		logoWidth = .6f * screenWidth;
		logoHeight = .25f * screenHeight;
		logoX = .05f * screenWidth;
		logoY = .1f * screenHeight;
		
		// Both rects start at 10% of the width and height; on a 1000x500 screen, logoRect is 800
		// by 100 at (100, 50).
		aboutImageRect = new Rect(.1f * screenWidth,.1f * screenHeight, .8f * screenWidth,.8f * screenHeight);
		logoRect = new Rect(.1f * screenWidth,.1f * screenHeight, .8f * screenWidth,.2f * screenHeight);
	}
	
	public void Update () {
	
		if (Input.GetKey(KeyCode.Escape)){
			switch(buttonSet) {
			case 1:
			  buttonSet = -1;
			  break;
			case 2:
			  buttonSet = -1;
			  break;
			}
		} 
	}
	
	public void OnGUI () {
		switch(buttonSet) {
		case -1:
			GUI.DrawTexture(logoRect, logoTex);
			if(GUI.Button(new Rect(buttonX, button1Y, buttonWidth, buttonHeight), "Takeoff!", customGUIStyles.button)){
				buttonSet = 1;
			} else if(GUI.Button(new Rect(buttonX, button2Y, buttonWidth, buttonHeight), "About", customGUIStyles.button)){
				buttonSet = 2;
			}
			break;
		case 1:
			GUI.DrawTexture(logoRect, logoTex);
			if(GUI.Button(new Rect(buttonX, button1Y, buttonWidth, buttonHeight), "Printed Target", customGUIStyles.button)){
				// No case matches 0, so OnGUI draws nothing after this click.
				buttonSet = 0;
				Application.LoadLevel("Freeflight");
			}
			if(GUI.Button(new Rect(buttonX, button2Y, buttonWidth, buttonHeight), "Picture Target", customGUIStyles.button)){
				buttonSet = 0;
				Application.LoadLevel("UserFreeflight");

			}
			break;
		case 2:
			GUI.DrawTexture(aboutImageRect, aboutPageTex);
			break;
		}
	}

}
