/*
 * A rotating health pickup. When a player touches it on the server, an RPC heals that player on
 * every peer, and the parent spawner is flagged outside RealTank_Modern. The pickup is then
 * destroyed everywhere.
 */
using UnityEngine;

[System.Serializable]
public class ChangeProp_HP : MonoBehaviour 
{
	public NetworkPlayer receiver;

	public GameObject father_PropBox;

	void Update () 
	{
		// 自转风格
		transform.Rotate(0, -0.2f, 0);
	}
	void OnTriggerEnter(Collider other)
	{
		// 先进入服务器检测区域
		if (Network.isServer)
		{
			// 玩家触碰后
			if (other.tag == "Player")
			{
				GameObject target = other.transform.root.gameObject;
				receiver = Network.player;
				networkView.RPC("PlayerGetHp", RPCMode.All, target.networkView.viewID);

				if (Application.loadedLevelName != "RealTank_Modern")
					father_PropBox.GetComponent<InstantiateHP>().@bool = true;

				networkView.RPC("DestroySkill", RPCMode.All);
			}
		}
	}
	[RPC]
		public void PlayerGetHp(NetworkViewID ID)
	{
		GameObject target = NetworkView.Find(ID).gameObject;
		PlayerProperty	property = target.GetComponent<PlayerProperty>();
		CheckPlayerProperty checkScript = target.GetComponent<CheckPlayerProperty>();
		// Heals 50 and lets the maximum grow along with it: hp 180 of 200 becomes 230 of 230.
		property.hp += 50;
		if (property.hp > property.Max_hp)
			property.Max_hp = property.hp;
		checkScript.SetOldHp(property.hp);
		property.bloodVolume.UpdateBlood(property.Max_hp, property.hp);
	}

	[RPC]
	public virtual void DestroySkill() { Destroy(gameObject); }
}
