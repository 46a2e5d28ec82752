/*
 * Measures frames per second over half-second windows of real time and draws the latest value as a
 * label from mid-screen.
 */
using UnityEngine;

[System.Serializable]
public class Test_FPS : MonoBehaviour {
	
	
	public float		 			updateInterval 	= 0.5f;
	
	private double 					lastInterval; // Last interval end time
	private int 					frames 				= 0; // Frames over current interval
	private float 					fps;
	
	public virtual void Start()
	{
	    // Real time is used, so Time.timeScale changes do not skew the measurement.
	    lastInterval 					= Time.realtimeSinceStartup;
	    frames 							= 0;
	}
	
	public virtual void OnGUI()
	{
	    GUILayout.BeginHorizontal();
	    	GUILayout.Space(Screen.width * 0.5f);
	   		GUILayout.Label("" + fps.ToString("f2"));
	   	GUILayout.EndHorizontal();
	}
	
	public virtual void  Update()
	{
	    ++frames;
	    float timeNow	 			= Time.realtimeSinceStartup;
	    // Example: 31 frames over 0.52 s gives 59.62 fps; until the first window closes the label
	    // shows 0.00.
	    if (timeNow > lastInterval + updateInterval) {
	        fps 						= (float)(frames / (timeNow-lastInterval)) ;
	        frames 						= 0;
	        lastInterval 				= timeNow;
	    }
	}

}
