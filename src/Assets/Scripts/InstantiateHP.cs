/*
 * On the server only, spawns one networked health pickup more than 60 seconds after the first
 * server frame and points its father_PropBox at this box. Clearing bool2 stops further spawns
 * until bool2 is set true again.
 */
using UnityEngine;

[System.Serializable]
public class InstantiateHP : MonoBehaviour {
	
	public float time;
	public GameObject skill;				//要产生的技能
	public bool @bool = true;
	public bool bool2 = false;
	
	// Update is called once per frame
	void Update () {
		
		if(Network.isServer)
		{
			if(@bool)
			{
				@bool = false;
				bool2 = true;
				time = Time.time;
			}
			if(bool2 && Time.time - time > 60)			//每60秒生成一个 血包
			{
				time = Time.time;
				bool2 = false;
				GameObject instantiated_skill = Network.Instantiate(skill, transform.position, transform.rotation, 0) as GameObject;
				instantiated_skill.GetComponent<ChangeProp_HP>().father_PropBox = gameObject;
			}
		}
	}
}
