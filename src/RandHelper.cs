/*
 * Static helpers over one shared System.Random. GetRandomInt returns 0 to max−1, the others a
 * value in [0,1).
 */
using UnityEngine;
using System;

public class RandHelper : MonoBehaviour
{
    private static System.Random rnd = new System.Random();

    void Start()
    {

    }

    void Update()
    {

    }

    public static int GetRandomInt(int max)
    {
        return rnd.Next(max);
    }

    public static double GetRandomDouble()
    {
        return rnd.NextDouble();
    }

    public static float GetRandomFloat()
    {
        return (float)rnd.NextDouble();
    }
}
