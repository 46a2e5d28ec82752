using UnityEngine;

public class MatirialRenderQueue : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		// renderer.material gives this object its own material copy, so only its queue changes.
		renderer.material.renderQueue = 3001;
	}
}
