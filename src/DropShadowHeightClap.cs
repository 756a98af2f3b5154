/*
 * Each frame copies the world x and z position and the local y rotation of shadowsParent onto this
 * object, leaving its own height and other rotation axes unchanged.
 */
using UnityEngine;

public class DropShadowHeightClap : MonoBehaviour {
	
	public Transform shadowsParent;
	
	void Update(){
		var tempPos = shadowsParent.position.x;
		var tempVal = transform.position;
		tempVal.x = tempPos;
		transform.position = tempVal;
		
		tempPos = shadowsParent.position.z;
		tempVal = transform.position;
		tempVal.z = tempPos;
		transform.position = tempVal;
		
		tempPos = shadowsParent.localEulerAngles.y;
		tempVal = transform.localEulerAngles;
		tempVal.y = tempPos;
		transform.localEulerAngles = tempVal;
		
	}
	
}
