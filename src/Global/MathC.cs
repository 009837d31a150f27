/*
 * Static float helpers for rounding and for collapsing a vector to one number.
 */
using UnityEngine;

namespace Global
{
    public struct MathC
    {
        public static float RoundToDecimal(float input, float decimals)
        {
            // Example: RoundToDecimal(3.14159f, 2) gives rounder 100, then Round(314.159) = 314,
            // so the result is 3.14.
            int rounder = (int)Mathf.Pow(10, decimals);
            return Mathf.Round(input * rounder) / rounder;
        }

        public static float Vector3ToFloat(Vector3 input)
        {
            return input.x + input.y + input.z;
        }
    }
}
