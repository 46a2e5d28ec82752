/*
 * Holds the tank references set on one object and copies them by reflection into the matching
 * public fields of the other components on that object.
 */
using UnityEngine;
using System.Reflection;

[System.Serializable]
public class Skill_Find : MonoBehaviour {
	
	public PlayerProperty playerproperty;
	public Touchaddforce touchaddforce;
	public PlayerEquip playerequip;
	public PlayerEquip playerEquip;
	public PlayerTankSound playerTankSound;
	public TankRenderer tankRenderer;
	public PlayerTankObjControl playerTankObjControl;
	public GameObject whiteSmoke;
	public GameObject grenade;
	public GameObject bullet;
	public GameObject fireEffect;
	public Transform firepoint;
	public Transform firePoint;
	public Transform rotateFireEffectPoint;
	public Transform speedUpEffectPoint;
	public Transform cam;
	public GameObject tank_Collider;
	public GameObject tank_body;
	public GameObject tank_turret;
	public GameObject tank_gun;
	public GameObject tank_aim;
	public GameObject tank_turretpoint;
	public GameObject tank_root;
	
	public void FindSkill()		//技能被AddComponent后 把本按钮上记录的坦克引用交给同名的空字段
	{
		foreach(MonoBehaviour skill in GetComponents<MonoBehaviour>())
			foreach(FieldInfo f in skill.GetType().GetFields())
			{
				FieldInfo mine = GetType().GetField(f.Name);
				// A field is filled only when its name matches exactly (firepoint and firePoint
				// are separate) and its type matches, and only while its current value is null.
				// The cast runs only after the type match, and every field here derives from
				// UnityEngine.Object, so Unity's == is used and a destroyed reference counts as
				// empty.
				if(skill != this && mine != null && mine.FieldType == f.FieldType && (Object)f.GetValue(skill) == null)
					f.SetValue(skill, mine.GetValue(this));
			}
	}
}
