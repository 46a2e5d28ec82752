/*
 * On the server only, spawns one networked skill pickup, links it through father_SkillBox, then
 * sets interval to 60 and clears bool2.
 */
using UnityEngine;

[System.Serializable]
public class InstantiateSkill : MonoBehaviour {
	
	public float time;						//记录开始空间
	int startTime;							//记录开始时间
	public int interval;					//空间间隔
	public GameObject skill;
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
				startTime = (int)Time.time;
			}
			// Both timers start on the same frame, so the first wait is the larger of the two:
			// interval 5 waits about 10 s, and interval 30 waits 30 s.
			if(bool2 && Time.time - startTime > 10 && Time.time - time > interval)			//开局的前10秒不生成，interval秒生成一次
			{
				interval = 60;								//需求变化，第二次生成都是每隔60秒
				time = Time.time;
				bool2 = false;
				GameObject instantiated_skill = Network.Instantiate(skill, transform.position, transform.rotation, 0) as GameObject;
				instantiated_skill.GetComponent<ChangeSkill>().father_SkillBox = gameObject;
			}
		}
	}
}
