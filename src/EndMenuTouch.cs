/*
 * Ends an online match from the end menu: a mouse-button release raycasts from the main camera,
 * and a hit on the collider named "Back" plays the button sound, clears BatterScore's data,
 * disconnects and loads MainMenu.
 */
using UnityEngine;
[System.Serializable]
public class EndMenuTouch : MonoBehaviour
{
	public BatterScore batterScore;
	public AudioSource buttonSound;
		
	public void Start()
	{
		batterScore=GameObject.Find("NetWork").GetComponent<BatterScore>();
	}
	
	public void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray	= Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider.name=="Back")
				{
					buttonSound.Play();
					batterScore.CleanData();//主動斷線清空資料
					Network.Disconnect(200);
					Application.LoadLevel("MainMenu");
				}
			}
		}	
	}
}
