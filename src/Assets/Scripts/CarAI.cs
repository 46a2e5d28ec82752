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
		int num = UnityEngine.Random.Range(5, 20);
		Invoke("ShowCar", (float)num);
		moveTarget = StaticSceneObj_RealTank.staticCarPathPoint[0];
		transform.LookAt(moveTarget);
	}

	public virtual void FixedUpdate()
	{
		transform.Translate(Vector3.forward * 0.3f);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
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
		int num = UnityEngine.Random.Range(0, 2);
		GameObject boxA;
		Vector3 v;
		float y;
		GameObject boxB;
		Vector3 vv;
		float y2;
		if (num == 0)
		{
			boxA = (GameObject)UnityEngine.Object.Instantiate(skillBox, gameObject.transform.position, skillBox.transform.rotation);
			boxA.transform.localScale = boxA.transform.localScale * 0.6f;
			y = boxA.transform.position.y + 1;
			v = boxA.transform.position;
			v.y = y;
			boxA.transform.position = v;
		}
		else
		{
			boxB = (GameObject)UnityEngine.Object.Instantiate(hpBox, gameObject.transform.position, hpBox.transform.rotation);
			boxB.transform.localScale = boxB.transform.localScale * 0.8f;
			y2 = boxB.transform.position.y + 1;
			vv = boxB.transform.position;
			vv.y = y2;
			boxB.transform.position = vv;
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
