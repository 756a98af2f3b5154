/*
 * At start, moves this object to the point where a main-camera ray through viewport point (xPos,
 * yPos) first hits a collider.
 */
using UnityEngine;

public class ViewportRaycastPlacer : MonoBehaviour {
	
	public float xPos;
	public float yPos;
	
	public void  Start (){
		var ray = Camera.main.ViewportPointToRay(new Vector3(xPos, yPos, 0));
		var hit = new RaycastHit();
		if (Physics.Raycast(ray, out hit)){
			transform.position = hit.point;
		}
	}
}
