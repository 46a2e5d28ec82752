using UnityEngine;

[System.Serializable]
public class SpeedUpEffect : MonoBehaviour {
	public Transform			up_L;
	public Transform			down_L;
	public Transform			up_R;
	public Transform 		down_R;
	
	public virtual void Awake () {
		InvokeRepeating ( "SpeedUp", 0, 0.05f );
	}
	
	public virtual void SpeedUp () {
		if ( up_L.localScale.z == 0.12f ) {
			var localScaleZ			= -0.12f;
			var scale				= up_L.localScale;
			scale.z					= localScaleZ;
			up_L.localScale			= scale;
		}
		else {
			var localScaleZ2		= 0.12f;
			var scale				= up_L.localScale;
			scale.z					= localScaleZ2;
			up_L.localScale			= scale;
		}
		
		if ( down_L.localScale.z == -0.12f ) {
			var localScaleZLZ		= 0.12f;
			var scale				= down_L.localScale;
			scale.z					= localScaleZLZ;
			down_L.localScale		= scale;
		}
		else {
			var localScaleZLZ2		= -0.12f;
			var scale				= down_L.localScale;
			scale.z					= localScaleZLZ2;
			down_L.localScale		= scale;
		}
		
		if ( up_R.localScale.z == -0.12f ) {
			var localScaleR			= 0.12f;
			var scale				= up_R.localScale;
			scale.z					= localScaleR;
			up_R.localScale			= scale;
		}
		else {
			var localScaleR2		= -0.12f;
			var scale				= up_R.localScale;
			scale.z					= localScaleR2;
			up_R.localScale			= scale;
		}
		
		if ( down_R.localScale.z == 0.12f ) {
			var localScaleRZ		= -0.12f;
			var scale				= down_R.localScale;
			scale.z					= localScaleRZ;
			down_R.localScale		= scale;
		}
		else {
			var localScaleRZ2		= 0.12f;
			var scale				= down_R.localScale;
			scale.z					= localScaleRZ2;
			down_R.localScale		= scale;
		}
	}
}
