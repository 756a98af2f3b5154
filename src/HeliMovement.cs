/*
 * Turns on-screen touches into helicopter flight. Each frame, Update casts rays from the main
 * camera to find which touch has grabbed the collective or the cyclic control. It remembers that
 * touch by its index in Input.touches and moves the control while the touch stays over uiWall. The
 * collective's height above its rest position drives climb and descent. The cyclic's touch
 * position drives roll tilt, local-x travel and yaw above 0.1 units. Start must run first, since
 * Update reads the transforms, rest values and screen size it caches.
 */
using UnityEngine;
using System;

[System.Serializable]
public class HeliMovement : MonoBehaviour {
	public Transform cyclicTransform;
	public Transform cyclicRotatorTransform;
	public Transform collectiveTransform;
	public Transform uiWall;
	
	public float screenHeight;
	public float screenWidth;
	
	public bool movingCollective;
	public float collectiveStartPos;
	public float liftModifier = 200;
	
	public int collectiveTouchIndex = 0;
	public float collectiveTouchHeight = 0;
	public float collectiveHeightMax;
	public float collectiveHeightMin;
	
	public bool movingCyclic;
	public float lastXPos = 0;
	public float lastYPos = 0;
	public float turning = 0;
	public float acceleration = 0;
	
	public float turningMultiplier = 1.25f;
	public float accelMultiplier = 1.5f;
   
    public float tiltingModifier = 0.1f;
    public float tiltingSpeed = 6;
    
    public int cyclicTouchIndex = 0;
	public Vector2 cyclicTouchPosition = Vector2.zero;
	public Vector3 cyclicStartRotation;
	public float cyclicTiltModifier = 0.05f;
	
	public Transform copterTilter;
	public float copterBaseRotation;
	
	public Animator animator;
	
	public void Start() {
		// Needs a child HindTilter holding HindModel with an Animator, since Find returns null
		// when a name is missing.
		animator = (Animator)transform.Find("HindTilter").transform.Find("HindModel").GetComponent(typeof(Animator));

		cyclicRotatorTransform = cyclicTransform.GetChild(0);
		
		copterTilter = transform.Find("HindTilter").transform;
		// This z angle is the level roll that the tilt easing in Update returns to.
		copterBaseRotation = copterTilter.localEulerAngles.z;
		
		collectiveStartPos = collectiveTransform.localPosition.y;
		
		cyclicStartRotation = cyclicRotatorTransform.localEulerAngles;
		
		screenHeight = Screen.height;
		screenWidth = Screen.width;
        }
	
	public void Update () {
		
		// Collective transform limits
		Ray collectiveMaxRay = Camera.main.ViewportPointToRay(new Vector3(0, 0.9f, 0));
		RaycastHit collectiveMaxHit = new RaycastHit();
		if(Physics.Raycast(collectiveMaxRay, out collectiveMaxHit)){
			collectiveHeightMax = Camera.main.transform.InverseTransformPoint(collectiveMaxHit.point).y;
		}
		
		Ray collectiveMinRay = Camera.main.ViewportPointToRay(new Vector3(0, 0.1f, 0));
		RaycastHit collectiveMinHit = new RaycastHit();
		if(Physics.Raycast(collectiveMinRay, out collectiveMinHit)){
			collectiveHeightMin = Camera.main.transform.InverseTransformPoint(collectiveMinHit.point).y;
		}

		//Check for input
		int touchIndex = 0;
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
				
				// Touch pixels divided by the cached screen size give viewport coordinates from 0
				// to 1.
				Ray colliderToScreen = Camera.main.ViewportPointToRay(new Vector3(touch.position.x/screenWidth, touch.position.y/screenHeight, 0));
				RaycastHit intersect = new RaycastHit();
				if (Physics.Raycast(colliderToScreen, out intersect)){
					Vector3 intersectPos = Camera.main.transform.InverseTransformPoint(intersect.point);
					if(intersect.transform == collectiveTransform) {
						collectiveTouchIndex = touchIndex;
						collectiveTouchHeight = intersectPos.y;
						movingCollective = true;
					}
					
					if(intersect.transform == cyclicTransform) {
						cyclicTouchIndex = touchIndex;
						cyclicTouchPosition = new Vector2(touch.position.x, touch.position.y);
						movingCyclic = true;
					} else if(intersect.transform == uiWall) {
						if(movingCollective && collectiveTouchIndex == touchIndex) {
							collectiveTouchHeight = intersectPos.y;
						}
						if(movingCyclic && cyclicTouchIndex == touchIndex) {
							cyclicTouchPosition = new Vector2(touch.position.x, touch.position.y);
						}
					}
				}
			}
			// Release compares this touch's array index with the index stored at grab time.
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				if(touchIndex == collectiveTouchIndex) {
					movingCollective = false;
				}
				if(touchIndex == cyclicTouchIndex) {
					movingCyclic = false;
				}
	        }
			touchIndex++;
		}
		
		if(movingCollective) {
			float clampedCollectiveTouchHeight = Mathf.Clamp(collectiveTouchHeight, collectiveHeightMin, collectiveHeightMax);
			
			collectiveTransform.localPosition = new Vector3(collectiveTransform.localPosition.x, clampedCollectiveTouchHeight, collectiveTransform.localPosition.z);
		} else {
			// With no holding touch the collective snaps back to rest, which makes lift exactly
			// zero.
			collectiveTransform.localPosition = new Vector3(collectiveTransform.localPosition.x, collectiveStartPos, collectiveTransform.localPosition.z);
        }
		
		float lift = collectiveTransform.localPosition.y - collectiveStartPos;
		
		// Moves at lift*liftModifier units per second, skipped at rest and for descent once local
		// y is at or below 0; lift 0.1 gives 20 units per second.
		if(!(((transform.localPosition.y <= 0) && (lift < 0)) || collectiveTransform.localPosition.y == collectiveStartPos)) {
			transform.Translate(0, (lift*liftModifier)*Time.deltaTime, 0);
		}
		
		if(movingCyclic) {
			// The cyclic area spans 60–100% of width and 0–50% of height, centred at 80% and 25%;
			// on a 1000-pixel-wide screen, x 950 gives turning 150 and an x rotation offset of
			// -7.5 degrees.
			float clampedX = Mathf.Clamp(cyclicTouchPosition.x, screenWidth*0.6f, screenWidth);
			float clampedY = Mathf.Clamp(cyclicTouchPosition.y, 0, screenHeight*0.5f);
			
			turning = clampedX - (screenWidth*0.8f);
			acceleration = clampedY - (screenHeight*0.25f);
	        
			cyclicRotatorTransform.localEulerAngles = new Vector3((cyclicStartRotation.x-(turning*cyclicTiltModifier)), cyclicRotatorTransform.localEulerAngles.y, cyclicRotatorTransform.localEulerAngles.z);
			cyclicRotatorTransform.localEulerAngles = new Vector3(cyclicRotatorTransform.localEulerAngles.x, cyclicRotatorTransform.localEulerAngles.y, (cyclicStartRotation.z-(acceleration*cyclicTiltModifier)));
		} else {
			movingCyclic = false;
			acceleration = 0;
			turning = 0;
			cyclicRotatorTransform.localEulerAngles = cyclicStartRotation;
		}
		
		
		// Lerp back to normal
		float tilt = 0;
		// Roll tilt only applies above 0.1 units, so on the ground the tilter eases back to its
		// base roll.
		if(transform.localPosition.y > 0.1f) {
			tilt = acceleration;
		} else {
			tilt = 0;
		}
		
		float copterTargetRotation = copterBaseRotation + (tilt * tiltingModifier);

		// LerpAngle wraps through 360 and covers tiltingSpeed*deltaTime of the remaining angle
		// each frame.
		float copterTargetBankingRotation = Mathf.LerpAngle(copterTilter.localEulerAngles.z, copterTargetRotation, tiltingSpeed*Time.deltaTime);
		copterTilter.localEulerAngles = new Vector3(copterTilter.localEulerAngles.x, copterTilter.localEulerAngles.y, copterTargetBankingRotation);
		
		if((transform.localPosition.y > 0.1f) && movingCyclic) {
			transform.Translate(acceleration*accelMultiplier*Time.deltaTime, 0, 0);
			// Turning 150 with multiplier 1.25 yaws at 187.5 degrees per second.
			transform.Rotate(0, turning*turningMultiplier*Time.deltaTime, 0);
		}
		// The altitude parameter is set to local y every frame.
		animator.SetFloat("altitude", transform.localPosition.y);
	}
	
        
}
