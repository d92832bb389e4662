/*
 * Converts degrees to radians, e.g. 90 gives π/2 ≈ 1.5708; the float overload computes in double,
 * then rounds.
 */
using System;

namespace SolvoRio
{
    public static class MathHelper
    {
        public static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }

        public static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
