/*
 * Receives a networked call that overwrites SKILLNUMBER with the given number.
 */
using UnityEngine;

public partial class ChangeSkill
{
	[RPC]
	public void SetSkillNumber(int number)
	{
		SKILLNUMBER = number;
	}
}
