/*
 * At Start, sets the renderer's material render queue to 3002, drawing after 3001.
 */
using UnityEngine;

[System.Serializable]
public class ShaderControl3002 : MonoBehaviour {
	
	public virtual void Start () {
		renderer.material.renderQueue			= 3002;
	}
}
