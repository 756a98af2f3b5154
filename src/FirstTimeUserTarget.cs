/*
 * Covers the whole screen with instructionsTex on each GUI pass until a touch or Fire1 press is
 * seen; the flag is never cleared, so the texture stays hidden afterwards.
 */
using UnityEngine;

public class FirstTimeUserTarget : MonoBehaviour {

	private bool hasTouchedScreen = false;
	public Texture2D instructionsTex;

	public void OnGUI () {
		
		if (Input.touches.Length > 0) {
			hasTouchedScreen = true;
		}
		else if(Input.GetButtonDown("Fire1")) {
			hasTouchedScreen = true;
		}

		if ( !hasTouchedScreen ){
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), instructionsTex);
		}
	   
	}
	
}
