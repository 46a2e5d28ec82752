/*
 * On the server, clears the big tank's enemy when that enemy leaves this trigger, so Fire drops it
 * and moves to the next candidate.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckEnemyOut_RealTank : MonoBehaviour
{
	public AIBigTankProperty_RealTank AIbigTankProperty;

	public	CheckEnemyOut_RealTank()
	{
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (Network.isServer && other.gameObject == AIbigTankProperty.enemy)
		{
			AIbigTankProperty.enemy = null;
		}
	}
}
