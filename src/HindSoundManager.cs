using UnityEngine;

public class HindSoundManager : MonoBehaviour{

	public AudioSource audioSource;
	public Transform hindTransform;
	
	private float tempTime = 0;
	public float volumeNoOfSeconds;
	public float pitchNoOfSeconds;
	
	private bool lerpStarted = false;
	private bool hindLanded = true;
	private float min1;
	private float max1;
	private float min2;
	private float max2;
	
	public void StartVolumeChange(){
		tempTime = Time.time;
		lerpStarted = true;
	}
	
	public void Update () {
	
		// Runs only on the frame the landed state flips, because hindLanded still holds last
		// frame's value until the end of Update.
		if(hindTransform.localPosition.y < 0.01f && hindLanded == false){
			// Fading starts from the current volume and pitch, so a takeoff during a landing fade
			// continues smoothly.
			min1 = audioSource.volume;
			min2 = audioSource.pitch;
			max1 = 0;
			max2 = .25f;
			StartVolumeChange();
		}
		else if(hindTransform.localPosition.y > 0.01f && hindLanded == true){
			min1 = audioSource.volume;
			min2 = audioSource.pitch;
			max1 = 1;
			max2 = 1;
			StartVolumeChange();
		}
		
		if(lerpStarted == true){
			// Lerp clamps t to 0..1, so values hold at the target after the duration; zero seconds
			// jumps straight there.
			audioSource.volume = Mathf.Lerp(min1, max1,(Time.time - tempTime) / volumeNoOfSeconds);
			audioSource.pitch = Mathf.Lerp(min2, max2,(Time.time - tempTime) / pitchNoOfSeconds);
		}
		
		// Exactly 0.01 counts as airborne here but triggers neither transition above.
		if(hindTransform.localPosition.y < 0.01f){
			hindLanded = true;
		}
		else{
			hindLanded = false;
		}
	}
	
}
