using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GlobalBloodVolumeRotate : MonoBehaviour
{
	public PlayerProperty playerProperty;

	public Transform aTeamBase;

	public Transform aTeamTowerA;

	public Transform aTeamTowerB;

	public Transform bTeamBase;

	public Transform bTeamTowerA;

	public Transform bTeamTowerB;

	public Transform towerA;

	public Transform towerB;

	public virtual void Start()
	{
		if (playerProperty.playerteam == "B")
		{
			Vector3 selfAngles = ((Component)this).transform.localEulerAngles;
			selfAngles.z = 180f;
			((Component)this).transform.localEulerAngles = selfAngles;
			Vector3 aTeamBaseAngles = ((Component)aTeamBase).transform.localEulerAngles;
			aTeamBaseAngles.z = 180f;
			((Component)aTeamBase).transform.localEulerAngles = aTeamBaseAngles;
			Vector3 aTeamTowerAAngles = ((Component)aTeamTowerA).transform.localEulerAngles;
			aTeamTowerAAngles.z = 180f;
			((Component)aTeamTowerA).transform.localEulerAngles = aTeamTowerAAngles;
			Vector3 aTeamTowerBAngles = ((Component)aTeamTowerB).transform.localEulerAngles;
			aTeamTowerBAngles.z = 180f;
			((Component)aTeamTowerB).transform.localEulerAngles = aTeamTowerBAngles;
			Vector3 bTeamBaseAngles = ((Component)bTeamBase).transform.localEulerAngles;
			bTeamBaseAngles.z = 180f;
			((Component)bTeamBase).transform.localEulerAngles = bTeamBaseAngles;
			Vector3 bTeamTowerAAngles = ((Component)bTeamTowerA).transform.localEulerAngles;
			bTeamTowerAAngles.z = 180f;
			((Component)bTeamTowerA).transform.localEulerAngles = bTeamTowerAAngles;
			Vector3 bTeamTowerBAngles = ((Component)bTeamTowerB).transform.localEulerAngles;
			bTeamTowerBAngles.z = 180f;
			((Component)bTeamTowerB).transform.localEulerAngles = bTeamTowerBAngles;
			Vector3 towerAAngles = ((Component)towerA).transform.localEulerAngles;
			towerAAngles.z = 180f;
			((Component)towerA).transform.localEulerAngles = towerAAngles;
			Vector3 towerBAngles = ((Component)towerB).transform.localEulerAngles;
			towerBAngles.z = 180f;
			((Component)towerB).transform.localEulerAngles = towerBAngles;
		}
	}

	public virtual void Main()
	{
	}
}
