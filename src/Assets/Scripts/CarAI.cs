/*
 * Moves a roaming car along the car path points and turns it into a pickup when it is shot. The
 * car drives forward 0.3 units per physics step. Each time it reaches a new point it turns toward
 * a randomly chosen next one. Its collider is made solid and its renderers enabled only when
 * ShowCar runs after a random delay. Any bullet or grenade contact drops a skill box or a health
 * box and destroys the car.
 */
using System;
using UnityEngine;

[Serializable]
public class CarAI : MonoBehaviour
{
	public Transform moveTarget;

	public GameObject oldPathPoint;

	public GameObject skillBox;

	public GameObject hpBox;

	public BoxCollider carCollider;

	public Renderer[] carRenderer;

	public	CarAI()
	{
	}

	public virtual void Start()
	{
		// The int version of Range excludes its upper bound, so the delay is 5 to 19 s.
		int showDelay = UnityEngine.Random.Range(5, 20);
		Invoke("ShowCar", (float)showDelay);
		moveTarget = StaticSceneObj_RealTank.staticCarPathPoint[0];
		transform.LookAt(moveTarget);
	}

	public virtual void FixedUpdate()
	{
		transform.Translate(Vector3.forward * 0.3f);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Ignoring the point used last keeps a repeated touch of the same point from choosing a
		// new route.
		if (other.tag == "CarPathPoint" && !(other.gameObject == oldPathPoint))
		{
			oldPathPoint = other.gameObject;
			moveTarget = StaticSceneObj_RealTank.RandomCarPath(other.gameObject.name);
			transform.LookAt(moveTarget);
		}
		if (other.tag == "bullet")
		{
			RandomBox();
			UnityEngine.Object.Destroy(gameObject);
		}
		if (other.tag == "grenade")
		{
			RandomBox();
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void RandomBox()
	{
		// Gives 0 or 1 with equal odds; either box is shrunk and raised 1 unit above the car's
		// position.
		int boxType = UnityEngine.Random.Range(0, 2);
		GameObject skillBoxClone;
		Vector3 skillBoxPos;
		float skillBoxY;
		GameObject hpBoxClone;
		Vector3 hpBoxPos;
		float hpBoxY;
		if (boxType == 0)
		{
			skillBoxClone = (GameObject)UnityEngine.Object.Instantiate(skillBox, gameObject.transform.position, skillBox.transform.rotation);
			skillBoxClone.transform.localScale = skillBoxClone.transform.localScale * 0.6f;
			skillBoxY = skillBoxClone.transform.position.y + 1;
			skillBoxPos = skillBoxClone.transform.position;
			skillBoxPos.y = skillBoxY;
			skillBoxClone.transform.position = skillBoxPos;
		}
		else
		{
			hpBoxClone = (GameObject)UnityEngine.Object.Instantiate(hpBox, gameObject.transform.position, hpBox.transform.rotation);
			hpBoxClone.transform.localScale = hpBoxClone.transform.localScale * 0.8f;
			hpBoxY = hpBoxClone.transform.position.y + 1;
			hpBoxPos = hpBoxClone.transform.position;
			hpBoxPos.y = hpBoxY;
			hpBoxClone.transform.position = hpBoxPos;
		}
	}

	public virtual void ShowCar()
	{
		carCollider.isTrigger = false;
		Renderer[] array = carRenderer;
		Renderer renderer;
		int i = 0;
		int length = array.Length;
		while (i < length)
		{
			renderer = array[i];
			renderer.enabled = true;
			i++;
		}
	}

}
