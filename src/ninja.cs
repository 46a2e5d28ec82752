/*
 * Plays the named clip on this object's Animation component when called.
 */
using UnityEngine;

[System.Serializable]
public class ninja : MonoBehaviour {
	
	public virtual void PlayAnimationClip ( string anim ) {
		animation.Play ( anim ) ;
	}
}
