using UnityEngine;

public class BackButton : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// GetKey stays true while held, so this fires every frame until the level loads.
		if ( Input.GetKey(KeyCode.Escape) ){
			Application.LoadLevel("Main Menu");
		}
	}
}
