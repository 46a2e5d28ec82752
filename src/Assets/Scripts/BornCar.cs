/*
 * Keeps two cars alive at this spawner's position. They appear 3 s and 6 s after start, and every
 * 10 s any car that has been destroyed is spawned again.
 */
using System;
using UnityEngine;

[Serializable]
public class BornCar : MonoBehaviour
{
	public GameObject carPrefab;

	public GameObject car1;

	public GameObject car2;

	public	BornCar()
	{
	}

	public virtual void Start()
	{
		Invoke("InstantiateCar1", 3);
		Invoke("InstantiateCar2", 6);
		InvokeRepeating("CheckCar", 10, 10);
	}

	public virtual void CheckCar()
	{
		// A destroyed car compares equal to null, which triggers its respawn.
		if (car1 == null)
		{
			Invoke("InstantiateCar1", 0);
		}
		if (car2 == null)
		{
			Invoke("InstantiateCar2", 0);
		}
	}

	public virtual void InstantiateCar1()
	{
		car1 = (GameObject)UnityEngine.Object.Instantiate(carPrefab, transform.position, carPrefab.transform.rotation);
	}

	public virtual void InstantiateCar2()
	{
		car2 = (GameObject)UnityEngine.Object.Instantiate(carPrefab, transform.position, carPrefab.transform.rotation);
	}

}
