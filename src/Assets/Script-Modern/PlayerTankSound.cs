/*
 * Plays the tank's sounds; the move loop checks isPlaying so repeated start or stop calls don't
 * restart it.
 */
using UnityEngine;
[System.Serializable]
public class PlayerTankSound : MonoBehaviour {
	
	public AudioClip OpenFireClip;
	public AudioSource move;
	public AudioSource fire;
	public AudioSource whiteSmoke;
	public AudioSource warning;
	public void StartMoveSound(){
		if(!move.isPlaying){
			move.Play();
		}
	}

	public void StopMoveSound(){
		if(move.isPlaying){
			move.Stop();
		}
	}
	
	public void OpenFireSound(){
		// PlayOneShot lets rapid shots overlap on one source.
		fire.PlayOneShot(OpenFireClip,1f);
	}

	public void WhiteSmokeSound(){
		whiteSmoke.Play();
	}

	public void WarningSound(){
		warning.Play();
	}
}
