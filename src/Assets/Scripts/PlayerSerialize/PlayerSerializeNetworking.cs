/*
 * Synchronises a tank over a legacy NetworkView. The owner writes its position, hull, upper body,
 * turret pitch and gun rotation at each serialization tick, and other peers store the received
 * values as targets that LateUpdate eases toward every frame. On copies owned by another peer,
 * Start also switches off the camera, controls, aim and skill buttons.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSerializeNetworking : MonoBehaviour
{
	
	public Touchaddforce tankmove;
	
	public PlayerProperty playerProperty;
	
	public float time;
	
	
	public Camera cam;
	
	public GameObject aim;
	
	public GameObject bloodVolume;
	
	public GameObject skillButton1;
	
	public GameObject skillButton2;
	
	
	
	
	public Transform tankdown;
	
	public Transform tankup;
	
	public Transform turretpoint;
	
	public Transform gun;
	
	public Vector3 newPos;
	
	public Quaternion newTankDownRot;
	
	public Quaternion newTankUpRot;
	
	public float newTurretPointRot;
	
	public Quaternion newGunRot;
	
	public Vector3 sendPos;
	
	public Quaternion sendTankDownRot;
	
	public Quaternion sendTankUpRot;
	
	public float sendTurretPointRot;
	
	public Quaternion sendGunRot;
	
	public Vector3 nowPos;
	
	public Quaternion nowTankDownRot;
	
	public Quaternion nowTankUpRot;
	
	public float nowTurretPointRot;
	
	public Quaternion nowGunRot;
	
	
	
	
	

	// Use this for initialization
	void Start ()
	{
		// Start time for the half-second delay before LateUpdate begins smoothing remote copies.
		time = Time.time;
		
		//Show
		if(!networkView.isMine)
		{
			// Only the owner keeps a working view, controls and skill buttons; a remote tank's
			// camera renderers and camera object are hidden.
			Renderer[] render = cam.GetComponentsInChildren<Renderer>();
			for(int i=0;i<render.Length;i++)
			{
				render[i].enabled = false;
			}
	        cam.active = false;
			
			
			tankmove.enabled = false;
	        aim.active = false;
			
			skillButton1.GetComponent<BoxCollider>().enabled = false;
			skillButton2.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	void LateUpdate ()
	{
		if(Time.time - time > 0.5f)
		{
			if(networkView.isMine == false)
			{
				
				// Each frame closes half the remaining position gap: a target 1 unit away is 0.5
				// away after one frame and 0.25 after two, so the speed depends on frame rate. In
				// the RENASCENCE state the position snaps instead.
				if(playerProperty.STATE != playerProperty.RENASCENCE)
				{
					transform.position = Vector3.Lerp(transform.position,newPos,0.5f);
					tankdown.rotation = Quaternion.Lerp(tankdown.rotation,newTankDownRot,0.1f);
					tankup.rotation = newTankUpRot;
					Vector3 turretAngles = turretpoint.localEulerAngles;
					// Only the turret's local x angle is synchronised; y and z keep their current
					// values.
					turretAngles.x = newTurretPointRot;
					turretpoint.localEulerAngles = turretAngles;
					gun.localRotation = Quaternion.Lerp(gun.localRotation,newGunRot,0.5f);
				}
				else
				{
					transform.position = newPos;
				}
				
			}
		}
	}

	void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
		// Reader and writer must serialize the same five values in the same order, or every field
		// after a mismatch is read wrongly.
		if(stream.isWriting)
		{
			sendPos = transform.position;
			sendTankDownRot = tankdown.rotation;
			sendTankUpRot = tankup.rotation;
			sendTurretPointRot = turretpoint.localEulerAngles.x;
			sendGunRot = gun.localRotation;
			
			stream.Serialize(ref sendPos);
			stream.Serialize(ref sendTankDownRot);
			stream.Serialize(ref sendTankUpRot);
			stream.Serialize(ref sendTurretPointRot);
			stream.Serialize(ref sendGunRot);
		}
		else
		{
			stream.Serialize(ref nowPos);
			stream.Serialize(ref nowTankDownRot);
			stream.Serialize(ref nowTankUpRot);
			stream.Serialize(ref nowTurretPointRot);
			stream.Serialize(ref nowGunRot);
			
			newPos = nowPos;
			newTankDownRot = nowTankDownRot;
			newTankUpRot = nowTankUpRot;
			newTurretPointRot = nowTurretPointRot;
			newGunRot = nowGunRot;
		}
	}
}
