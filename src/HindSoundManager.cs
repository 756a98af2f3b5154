/*
 * Fades audioSource toward silence at quarter pitch when the local height of hindTransform drops
 * below 0.01, and back to full volume and pitch when it rises above that. Update detects the
 * crossing by comparing against the previous frame's hindLanded flag, then restarts the fade from
 * the current volume and pitch.
 */
using UnityEngine;

public class HindSoundManager : MonoBehaviour{

	public AudioSource audioSource;
	public Transform hindTransform;
	
	private float lerpStartTime = 0;
	public float volumeNoOfSeconds;
	public float pitchNoOfSeconds;
	
	private bool lerpStarted = false;
	private bool hindLanded = true;
	private float startVolume;
	private float targetVolume;
	private float startPitch;
	private float targetPitch;
	
	public void StartVolumeChange(){
		lerpStartTime = Time.time;
		lerpStarted = true;
	}
	
	public void Update () {
	
		if(hindTransform.localPosition.y < 0.01f && hindLanded == false){
			startVolume = audioSource.volume;
			startPitch = audioSource.pitch;
			targetVolume = 0;
			targetPitch = .25f;
			StartVolumeChange();
		}
		else if(hindTransform.localPosition.y > 0.01f && hindLanded == true){
			startVolume = audioSource.volume;
			startPitch = audioSource.pitch;
			targetVolume = 1;
			targetPitch = 1;
			StartVolumeChange();
		}
		
		if(lerpStarted == true){
			// Lerp clamps its fraction to 1, so with volumeNoOfSeconds at 2 the volume is halfway
			// after one second and holds at the target after two.
			audioSource.volume = Mathf.Lerp(startVolume, targetVolume,(Time.time - lerpStartTime) / volumeNoOfSeconds);
			audioSource.pitch = Mathf.Lerp(startPitch, targetPitch,(Time.time - lerpStartTime) / pitchNoOfSeconds);
		}
		
		if(hindTransform.localPosition.y < 0.01f){
			hindLanded = true;
		}
		else{
			hindLanded = false;
		}
	}
	
}
