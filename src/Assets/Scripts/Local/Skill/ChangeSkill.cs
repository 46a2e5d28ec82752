/*
 * A random skill pickup. The server rolls a number on Awake and sends it to all peers. When a
 * player touches the box, every peer removes the first skill component found on that player's
 * skill button object, tints the object grey and adds the rolled skill. The box then destroys
 * itself everywhere.
 */
using UnityEngine;
[System.Serializable]
public partial class ChangeSkill : MonoBehaviour 
{
	public int SKILLNUMBER = 0;
	public GameObject father_SkillBox;
	#region Base Method

	void Awake()
	{
		// 随机生成角色技能的代码块
		if(Network.isServer)
		{
			// Random.Range with integers excludes the upper bound, so the roll is 1 to 7, one
			// value for each case in AddScript.
			SKILLNUMBER = Random.Range(1, 8);
			networkView.RPC("SetSkillNumber", RPCMode.All, SKILLNUMBER);
		}
	}
	void Update () 
	{
		// 物体自传
		transform.Rotate(0, -0.2f, 0);
	}

	void OnTriggerEnter(Collider other)
	{
		if(Network.isServer)
		{
			// 玩家进入检测区域后
			if(other.tag == "Player")
			{
				// 得到对应Gui的View Id
				GameObject target = other.transform.root.GetComponent<PlayerTankObjControl>().changeskillbutton;
				// This RPC is sent before DestroySkill, so the box still exists on each peer when
				// it runs and can read its SKILLNUMBER.
				networkView.RPC("SetPlayerSkill", RPCMode.All, target.networkView.viewID);

				if (Application.loadedLevelName != "RealTank_Modern")
					father_SkillBox.GetComponent<InstantiateSkill>().@bool = true;
				// 销毁脚本下的物体
				networkView.RPC("DestroySkill", RPCMode.All);
			}
		}
	}

	public void AddScript(GameObject obj)
	{
		obj.collider.enabled = true;
		// Any other SKILLNUMBER, such as the default 0, adds no skill, yet the collider is still
		// enabled and FindSkill is still called.
		switch(SKILLNUMBER)
		{
		case 1:
			obj.AddComponent(typeof(GrenadeBomb));
			break;
		case 2:
			obj.AddComponent(typeof(Hide));
			break;
		case 3:
			obj.AddComponent(typeof(LargenSkill));
			break;
		case 4:
			obj.AddComponent(typeof(LevitationSkill));
			break;
		case 5:
			obj.AddComponent(typeof(MinifySkill));
			break;
		case 6:
			obj.AddComponent(typeof(RotateShootSkill));
			break;
		case 7:
			obj.AddComponent(typeof(SpeedUp));
			break;
		}
		obj.GetComponent<Skill_Find>().FindSkill();
	}
	#endregion
	#region RPC
	[RPC]
		public void SetPlayerSkill(NetworkViewID ID)
	{
		GameObject target = NetworkView.Find(ID).gameObject;
		
		// The chain removes at most one existing skill, the first type found in this order, before
		// the new one is added.
		if(target.GetComponent<GrenadeBomb>() != null)
		{
			target.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
			Destroy(target.GetComponent<GrenadeBomb>());

		}
		else if(target.GetComponent<Hide>() != null)
		{
			target.GetComponent<Hide>().ownWhatSkill = "Hide";
			target.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
			Destroy(target.GetComponent<Hide>());
		}
		else if(target.GetComponent<LargenSkill>() != null)
		{
			target.GetComponent<LargenSkill>().ownWhatSkill = "Largen";
			target.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
			Destroy(target.GetComponent<LargenSkill>());
		}
		else if(target.GetComponent<LevitationSkill>() != null)
		{
			target.GetComponent<LevitationSkill>().ownWhatSkill = "Levitation";
			target.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
			Destroy(target.GetComponent<LevitationSkill>());
		}
		else if(target.GetComponent<MinifySkill>() != null)
		{
			target.GetComponent<MinifySkill>().ownWhatSkill = "Minify";
			target.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
			Destroy(target.GetComponent<MinifySkill>());
		}
		else if(target.GetComponent<RotateShootSkill>() != null)
		{
			target.GetComponent<RotateShootSkill>().ownWhatSkill = "RotateShoot";
			target.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
			Destroy(target.GetComponent<RotateShootSkill>());
		}
		else if(target.GetComponent<SpeedUp>() != null)
		{
			target.renderer.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,0.5f));
			Destroy(target.GetComponent<SpeedUp>());
		}
		
		// The added skill comes from this box's SKILLNUMBER on each peer, so peers agree only if
		// the rolled number reached them.
		AddScript(target);
	}
	// 销毁脚本下的物体
	[RPC]
	public virtual void DestroySkill() { Destroy(gameObject); }
	#endregion
}
