/*
 * On start, a player on team "B" sees this object and eight linked transforms turned half a turn
 * about their local z axis; team "A" leaves them as set in the scene. Only z is replaced, and x
 * and y keep their values. Each angle is read into a local Vector3, changed and assigned back
 * because localEulerAngles returns a copy; C# does not allow setting .z on the property directly.
 * Any unassigned field throws at its line, and the transforms after it stay unrotated.
 */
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
		// The team string is compared exactly, so any value other than "B", including null, skips
		// the rotation.
		if (playerProperty.playerteam == "B")
		{
			Vector3 selfAngles = transform.localEulerAngles;
			selfAngles.z = 180f;
			transform.localEulerAngles = selfAngles;
			Vector3 aTeamBaseAngles = aTeamBase.localEulerAngles;
			aTeamBaseAngles.z = 180f;
			aTeamBase.localEulerAngles = aTeamBaseAngles;
			Vector3 aTeamTowerAAngles = aTeamTowerA.localEulerAngles;
			aTeamTowerAAngles.z = 180f;
			aTeamTowerA.localEulerAngles = aTeamTowerAAngles;
			Vector3 aTeamTowerBAngles = aTeamTowerB.localEulerAngles;
			aTeamTowerBAngles.z = 180f;
			aTeamTowerB.localEulerAngles = aTeamTowerBAngles;
			Vector3 bTeamBaseAngles = bTeamBase.localEulerAngles;
			bTeamBaseAngles.z = 180f;
			bTeamBase.localEulerAngles = bTeamBaseAngles;
			Vector3 bTeamTowerAAngles = bTeamTowerA.localEulerAngles;
			bTeamTowerAAngles.z = 180f;
			bTeamTowerA.localEulerAngles = bTeamTowerAAngles;
			Vector3 bTeamTowerBAngles = bTeamTowerB.localEulerAngles;
			bTeamTowerBAngles.z = 180f;
			bTeamTowerB.localEulerAngles = bTeamTowerBAngles;
			Vector3 towerAAngles = towerA.localEulerAngles;
			towerAAngles.z = 180f;
			towerA.localEulerAngles = towerAAngles;
			Vector3 towerBAngles = towerB.localEulerAngles;
			towerBAngles.z = 180f;
			towerB.localEulerAngles = towerBAngles;
		}
	}

	public virtual void Main()
	{
	}
}
