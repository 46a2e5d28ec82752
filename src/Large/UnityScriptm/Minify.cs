using System;
using UnityEngine;
using m = RotateShootSkill;

[Serializable()]
public class l : MonoBehaviour
{
	public PlayerProperty playerproperty;
	public Touchaddforce touchaddforce;
	public PlayerTankSound playerTankSound;
	public TankRenderer tankRenderer;
	public GameObject whiteSmoke;
	public GameObject tank_body;
	public GameObject tank_turret;
	public GameObject tank_gun;
	public GameObject tank_turretpoint;
	public GameObject speedUpEffect;
	public bool @bool;
	public bool bool2;
	public int STATE = 1;
	public Hide ownHideSkill;
	public j ownLargenSkill;
	public k ownLevitationSkill;
	public m ownRotateShootSkill;
	public string ownWhatSkill;

	public void Update()
	{
		if (@bool)
		{
			if (STATE == 1)
			{
				@bool = false;
				if (speedUpEffect == null && transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect") != null)
					speedUpEffect = transform.root.Find("TankDown/SpeedUpEffectPoint/SpeedUpEffect").gameObject;
				if (speedUpEffect != null)
					speedUpEffect.transform.localScale = new Vector3(1, 1, 1);
				if (ownHideSkill == null && ownLargenSkill == null && ownLevitationSkill == null && ownRotateShootSkill == null)
					CheckOwnSkill();
				CheckSkillState(false);
				Minify();
				Invoke("Normal", 8);
			}
			else if (STATE == 2)
			{
				CancelInvoke("Normal");
				Normal();
				@bool = false;
			}
		}
		if (STATE == 1 && touchaddforce.is_minify)
			touchaddforce.is_minify = false;
		if (playerproperty.STATE == 4)
		{
			if (bool2)
			{
				ResetMinify();
				STATE = 1;
				bool2 = false;
				CancelInvoke("Normal");
				No06(false);
				No01(true);
			}
		}
		else if (playerproperty.STATE == 0)
			bool2 = true;
	}

	public void Normal()
	{
		ResetMinify();
		if (ownHideSkill == null && ownLargenSkill == null && ownLevitationSkill == null && ownRotateShootSkill == null)
			CheckOwnSkill();
		CheckSkillState(false);
		STATE = 1;
	}

	public void Minify()
	{
		tank_body.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		tank_turret.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		tank_gun.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		tank_turret.transform.localPosition = new Vector3(0, 1.14f, 0);
		tank_turretpoint.transform.localPosition = new Vector3(0, 2.5f, 0);
		tank_gun.transform.localPosition = new Vector3(0, 0.65f, 0.26f);
		touchaddforce.is_minify = true;
		STATE = 2;
	}

	public void OnDestroy()
	{
		if (STATE == 2)
			ResetMinify();
		CheckSkillState(true);
	}

	public void ResetMinify()
	{
		tank_turret.transform.localPosition = new Vector3(0, 2.27f, 0);
		tank_turret.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		tank_body.transform.localScale = new Vector3(1, 1, 1);
		tank_gun.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		tank_turretpoint.transform.localPosition = new Vector3(0, 3.6f, 0);
		tank_gun.transform.localPosition = new Vector3(0, 1.3f, 0.52f);
		touchaddforce.is_minify = false;
	}

	public void CheckOwnSkill()
	{
		if (transform.root.GetComponentInChildren<Hide>() != null)
		{
			ownHideSkill = transform.root.GetComponentInChildren<Hide>();
			ownWhatSkill = "Hide";
		}
		else if (transform.root.GetComponentInChildren<j>() != null)
		{
			ownLargenSkill = transform.root.GetComponentInChildren<j>();
			ownWhatSkill = "Largen";
		}
		else if (transform.root.GetComponentInChildren<k>() != null)
		{
			ownLevitationSkill = transform.root.GetComponentInChildren<k>();
			ownWhatSkill = "Levitation";
		}
		else if (transform.root.GetComponentInChildren<m>() != null)
		{
			ownRotateShootSkill = transform.root.GetComponentInChildren<m>();
			ownWhatSkill = "RotateShoot";
		}
		else
			ownWhatSkill = "Nothing";
	}

	public void CheckSkillState(bool is_Destroy)
	{
		switch (ownWhatSkill)
		{
		case "Minify":
			if (is_Destroy && STATE == 2)
			{
				WhiteSmoke();
				No06(false);
				No01(true);
			}
			break;
		case "Nothing":
			WhiteSmoke();
			No06(STATE == 1);
			No01(STATE != 1);
			break;
		case "Hide":
			if (is_Destroy)
			{
				if (STATE == 2)
				{
					if (!ownHideSkill.bool2)
						WhiteSmoke();
					No06(false);
					No01(true);
				}
			}
			else if (STATE == 1)
			{
				if (!ownHideSkill.bool2)
				{
					WhiteSmoke();
					No06(true);
					No01(false);
				}
			}
			else if (STATE == 2)
			{
				if (!ownHideSkill.bool2)
					WhiteSmoke();
				No06(false);
				No01(true);
			}
			break;
		case "Largen":
			if (is_Destroy)
			{
				if (STATE == 2 && ownLargenSkill.STATE == 1)
				{
					WhiteSmoke();
					No06(false);
					No01(true);
				}
			}
			else if (STATE == 1)
			{
				if (ownLargenSkill.STATE == 1)
				{
					WhiteSmoke();
					No06(true);
					No01(false);
				}
				else if (ownLargenSkill.STATE == 2)
				{
					WhiteSmoke();
					No05(false);
					No06(true);
					ownLargenSkill.CancelInvoke("Normal");
					ownLargenSkill.ResetLargen();
					ownLargenSkill.STATE = 1;
				}
			}
			else
			{
				WhiteSmoke();
				No06(false);
				if (ownLargenSkill.STATE == 1)
					No01(true);
				else
					No05(true);
			}
			break;
		case "Levitation":
			if (is_Destroy)
			{
				if (ownLevitationSkill.STATE == 1)
				{
					No06(false);
					No01(true);
				}
			}
			else if (STATE == 1 || STATE == 2)
			{
				WhiteSmoke();
				if (ownLevitationSkill.STATE == 1)
				{
					No06(STATE == 1);
					No01(STATE != 1);
				}
			}
			break;
		case "RotateShoot":
			if (is_Destroy)
			{
				if (!ownRotateShootSkill.bool2)
				{
					No06(false);
					No01(true);
				}
			}
			else if (STATE == 1)
			{
				WhiteSmoke();
				if (!ownRotateShootSkill.bool2)
				{
					No06(true);
					No01(false);
				}
			}
			else if (STATE == 2)
			{
				WhiteSmoke();
				No06(false);
				if (!ownRotateShootSkill.bool2)
					No01(true);
				else
					No03(true);
			}
			break;
		}
	}

	void WhiteSmoke()
	{
		playerTankSound.WhiteSmokeSound();
		UnityEngine.Object.Instantiate(whiteSmoke, transform.root.position, whiteSmoke.transform.rotation);
	}

	void No01(bool show)
	{
		tankRenderer.tankBodyNo01.active = show;
		tankRenderer.tankGunNo01.active = show;
		tankRenderer.tankTurretNo01.active = show;
	}

	void No03(bool show)
	{
		tankRenderer.tankBodyNo03.active = show;
		tankRenderer.tankGunNo03.active = show;
		tankRenderer.tankTurretNo03.active = show;
	}

	void No05(bool show)
	{
		tankRenderer.tankBodyNo05.active = show;
		tankRenderer.tankGunNo05.active = show;
		tankRenderer.tankTurretNo05.active = show;
	}

	void No06(bool show)
	{
		tankRenderer.tankBodyNo06.active = show;
		tankRenderer.tankBodyNo06_1.active = show;
		tankRenderer.tankTurretNo06.active = show;
	}
}
