using UnityEngine;

[System.Serializable]
public class SpeedUpEffect : MonoBehaviour {
	public Transform			up_L;
	public Transform			down_L;
	public Transform			up_R;
	public Transform 		down_R;
	
	public virtual void Awake () {
		// Delay 0 makes the first flip immediate; the 0.05 s repeat gives 20 flips per second.
		InvokeRepeating ( "SpeedUp", 0, 0.05f );
	}
	
	public virtual void SpeedUp () {
		// A z of exactly 0.12 becomes -0.12 and any other value becomes 0.12, so each call
		// alternates the sign; the other three pieces follow the same pattern.
		if ( up_L.localScale.z == 0.12f ) {
			var scale				= up_L.localScale;
			scale.z					= -0.12f;
			up_L.localScale			= scale;
		}
		else {
			var scale				= up_L.localScale;
			scale.z					= 0.12f;
			up_L.localScale			= scale;
		}
		
		if ( down_L.localScale.z == -0.12f ) {
			var scale				= down_L.localScale;
			scale.z					= 0.12f;
			down_L.localScale		= scale;
		}
		else {
			var scale				= down_L.localScale;
			scale.z					= -0.12f;
			down_L.localScale		= scale;
		}
		
		if ( up_R.localScale.z == -0.12f ) {
			var scale				= up_R.localScale;
			scale.z					= 0.12f;
			up_R.localScale			= scale;
		}
		else {
			var scale				= up_R.localScale;
			scale.z					= -0.12f;
			up_R.localScale			= scale;
		}
		
		if ( down_R.localScale.z == 0.12f ) {
			var scale				= down_R.localScale;
			scale.z					= -0.12f;
			down_R.localScale		= scale;
		}
		else {
			var scale				= down_R.localScale;
			scale.z					= 0.12f;
			down_R.localScale		= scale;
		}
	}
}
