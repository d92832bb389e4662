/*
 * Converts a raw value filled in through PeltaFen.Read into a clamped target angle and eases a
 * shared static display angle toward it. updateValues fills ampResult. update computes the target
 * and moves the angle one step, so the angle settles only over repeated calls.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class AMP
    {
        public static bool updated = false;

        const int ampOffset = 0x282C;
        static double ampResult = 0;

        static double ampAgulla = 0;
        static float angleObjectiuAmp = 0;
        public static float angleActualAmp =  0;
        static float difAmp = 0;
        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(AMP.ampOffset, ref AMP.ampResult);
        }

        public static void update()
        {
            AMP.loaded = true;

            AMP.updatePositions();
        }

        public static void updatePositions()
        {
            // The target is half the raw value, clamped to ±46, so a result of 100 gives 50, which
            // is cut to 46.
            AMP.ampAgulla = AMP.ampResult / 2;
            if (AMP.ampAgulla > 46)
            {
                AMP.ampAgulla = 46;
            }
            else if (AMP.ampAgulla < -46)
            {
                AMP.ampAgulla = -46;
            }

            AMP.angleObjectiuAmp = (float)AMP.ampAgulla;

            AMP.easing();

        }

        static void easing()
        {
            // Each call moves an eighth of the gap, with no wrap-around since the target never
            // leaves ±46. Going from 0 toward 46, the first step gives 5.75.
            AMP.difAmp = AMP.angleObjectiuAmp - AMP.angleActualAmp;
            AMP.angleActualAmp += (AMP.difAmp / 8);
        }

        public string test()
        {
            return "Amp: " + AMP.ampAgulla.ToString() + " - " + AMP.angleActualAmp.ToString() + Environment.NewLine;
        }
    }
}
