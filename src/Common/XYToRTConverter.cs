/*
 * Converts between x,y and radius r with angle t in radians. GetT uses Atan of y/x, so angles stay
 * within ±π/2 and points with negative x come back mirrored through the origin.
 */
using UnityEngine;

namespace Common
{
    public class XYToRTConverter
    {
        public static float GetR(float x, float y)
        {
            return Mathf.Sqrt(x * x + y * y);
        }
        public static float GetT(float x, float y)
        {
            if (x == 0)
            {
                return y > 0 ? Mathf.PI / 2 : -Mathf.PI / 2;
            }
            return Mathf.Atan(y / x);
        }

        public static float GetX(float r, float t)
        {
            return r * Mathf.Cos(t);
        }

        public static float GetY(float r, float t)
        {
            return r * Mathf.Sin(t);
        }
    }
}
