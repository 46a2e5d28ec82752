/*
 * At Start, sets the renderer's material render queue to 3001, drawing after lower queues.
 */
using UnityEngine;

[System.Serializable]
public class ShaderControl3001 : MonoBehaviour {
	
	public virtual void Start () {
		renderer.material.renderQueue			= 3001;
	}
}
