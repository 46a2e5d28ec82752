/*
 * Keeps remote copies of a player tank in step with its owner. On peers that do not own the
 * network view, OnEnable turns off the camera, movement input, aim and this script. On the owner,
 * OnEnable hides the blood volume, and Update sends the position and part rotations by RPC
 * whenever they change past a threshold. The Set RPCs apply the received values to the matching
 * transforms.
 */
using UnityEngine;

[System.Serializable]
public class PlayerNetworkControl : MonoBehaviour
{
	public Touchaddforce tankmove;
	public GameObject bloodVolume;
	public Camera cam;
	public GameObject aim;

	public Transform tankdown;
	public Transform tankup;
	public Transform turretpoint;
	public Transform rotate_shootpoint;

	private Vector3 lastPosition;
	private Quaternion lastRotation;
	private Quaternion lastTurretRotation;
	private Quaternion lastturretpointRotation;
	private Quaternion lastrotate_shootpointRotation;
	
	public virtual void OnEnable ()
	{
		Debug.Log (gameObject.name + "     " + networkView.isMine);
		if(!networkView.isMine)
		{
			cam.active = false;
			tankmove.enabled = false;
			aim.active = false;
			enabled = false;
		}
		else
		{
			Transform[] bloodChildren = bloodVolume.GetComponentsInChildren <Transform>();
			for(int i = 0; i < bloodChildren.Length; i ++)
				bloodChildren[i].gameObject.active = false;
		}
	}
	
	public virtual void Update ()
	{
		if(Vector3.Distance(transform.position, lastPosition) >= 0.2f)
		{
			lastPosition = transform.position;
			// The turret rotation is sent with each position update, so its cached value is
			// refreshed here as well.
			lastTurretRotation = tankup.rotation;

			networkView.RPC ("SetPosition", RPCMode.Others ,transform.position);
			networkView.RPC ("SetTurretRotation", RPCMode.Others , tankup.rotation);		
		}
		// Only the yaw of eulerAngles is compared, in degrees; for example, 359 against 1 gives
		// 358, which triggers a send.
		if(Mathf.Abs(tankdown.rotation.eulerAngles.y - lastRotation.eulerAngles.y) > 1)
		{
			lastRotation = tankdown.rotation;
			networkView.RPC ("SetRotation", RPCMode.Others , tankdown.rotation);
		}
		if(Mathf.Abs(tankup.rotation.eulerAngles.y - lastTurretRotation.eulerAngles.y) > 1)
		{
			lastTurretRotation = tankup.rotation;
			networkView.RPC ("SetTurretRotation", RPCMode.Others , tankup.rotation);
		}
		// The turret point is compared on pitch (x) instead of yaw.
		if(Mathf.Abs(turretpoint.rotation.eulerAngles.x - lastturretpointRotation.eulerAngles.x) > 1)
		{
			lastturretpointRotation = turretpoint.rotation;
			networkView.RPC ("SetTurretPointRotation", RPCMode.Others , turretpoint.rotation);			
		}
		if(Mathf.Abs(rotate_shootpoint.rotation.eulerAngles.y - lastrotate_shootpointRotation.eulerAngles.y) > 1)
		{
			lastrotate_shootpointRotation = rotate_shootpoint.rotation;
			networkView.RPC ("SetRotate_ShootPoint", RPCMode.Others , rotate_shootpoint.rotation);		
		}
	}
	public virtual void BloodVolumeActive()
	{	
		// Covers only the direct children of bloodVolume, while OnEnable also disables nested
		// children and bloodVolume itself.
		foreach (Transform bloodTrans in bloodVolume.transform)
		{
			bloodTrans.gameObject.active = false;
		}
	}
	
	[RPC]
	public virtual void SetPosition (Vector3 newPos)
	{
		transform.position = newPos;
	}
	[RPC]
	public virtual void SetRotation (Quaternion newRot)
	{
		tankdown.rotation = newRot;
	}
	[RPC]
	public virtual void SetTurretRotation (Quaternion newTurretRot)
	{
		tankup.rotation = newTurretRot;
	}
	[RPC]
	public virtual void SetTurretPointRotation (Quaternion newTurretPointRot)
	{
		turretpoint.rotation = newTurretPointRot;
	}
	[RPC]
	public virtual void SetRotate_ShootPoint (Quaternion newRotate_ShootPointRot)
	{
		rotate_shootpoint.rotation = newRotate_ShootPointRot;
	}
}
