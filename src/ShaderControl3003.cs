/*
 * At Start, sets the renderer's material render queue to 3003, drawing after 3002.
 */
using UnityEngine;

[System.Serializable]
public class ShaderControl3003 : MonoBehaviour {
	
	public virtual void Start () {
		renderer.material.renderQueue			= 3003;
	}
}
