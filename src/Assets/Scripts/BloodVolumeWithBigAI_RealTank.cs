/*
 * Scales a big AI tank's health bar and keeps it turned toward the main camera. Start records the
 * bar's full x scale, looks up the camera after 0.5 s, re-aligns the bar every 0.1 s and shows the
 * tank's name after 3 s.
 */
using System;
using UnityEngine;

[Serializable]
public class BloodVolumeWithBigAI_RealTank : MonoBehaviour
{
	public AIBigTankProperty_RealTank AIbigTankProperty_RealTank;

	public Camera cam;

	public GameObject bloodSize;

	public exSpriteFont AIName;

	private float X_size;

	public	BloodVolumeWithBigAI_RealTank()
	{
	}

	public virtual void Start()
	{
		X_size = bloodSize.transform.localScale.x;
		Invoke("FindCamera", 0.5f);
		InvokeRepeating("LookAtObj", 0.5f, 0.1f);
		Invoke("AITankName", 3);
	}

	public virtual void UpdateBlood(int maxhp, int nowhp)
	{
		if (nowhp < 0)
		{
			nowhp = 0;
		}
		Vector3 scale = bloodSize.transform.localScale;
		// Width is proportional to hp; e.g. a full width of 2, maxhp 150 and hp 75 give 1, and
		// negative hp shows an empty bar.
		scale.x = X_size / maxhp * nowhp;
		bloodSize.transform.localScale = scale;
	}

	public virtual void FindCamera()
	{
		cam = Camera.main;
	}

	public virtual void LookAtObj()
	{
		if (cam != null)
		{
			Vector3 angles = transform.eulerAngles;
			angles.x = 0;
			transform.eulerAngles = angles;
			angles = transform.eulerAngles;
			angles.z = 0;
			transform.eulerAngles = angles;
			angles = transform.eulerAngles;
			angles.y = cam.transform.eulerAngles.y;
			transform.eulerAngles = angles;
		}
	}

	public virtual void AITankName()
	{
		AIName.enabled = true;
		AIName.renderCamera = cam;
		AIName.text = AIbigTankProperty_RealTank.AIName;
	}

}
