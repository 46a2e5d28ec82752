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
		Invoke("AITankName", (float)3);
	}

	public virtual void UpdateBlood(int maxhp, int nowhp)
	{
		if (nowhp < 0)
		{
			nowhp = 0;
		}
		float num = X_size / maxhp * nowhp;
		Vector3 v = bloodSize.transform.localScale;
		v.x = num;
		bloodSize.transform.localScale = v;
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
			float y = cam.transform.eulerAngles.y;
			angles = transform.eulerAngles;
			angles.y = y;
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
