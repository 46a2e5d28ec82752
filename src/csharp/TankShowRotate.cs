/*
 * Spins the selected showcase tank about its y axis at rotateSpeed degrees per second. TankRotate
 * resets the current tank's angles before switching. tankNum is 1-based, and values out of range
 * select nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class TankShowRotate : MonoBehaviour
{
    public Transform[] tanks;
    public int tankNum = 1;
    public float rotateSpeed = 30;

    public virtual void Update()
    {
        Transform tank = ShowTank();
        if (tank != null)
            tank.Rotate(0, rotateSpeed * Time.deltaTime, 0);
    }

    public virtual void TankRotate(int num)
    {
        Transform tank = ShowTank();
        if (tank != null)
            tank.localEulerAngles = Vector3.zero;
        tankNum = num;
    }

    Transform ShowTank()
    {
        if (tanks == null || tankNum < 1 || tankNum > tanks.Length)
            return null;
        return tanks[tankNum - 1];
    }
}
