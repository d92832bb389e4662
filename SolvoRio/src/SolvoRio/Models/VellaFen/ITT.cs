/*
 * Turns two raw temperature readings into two needle angles that glide toward their targets.
 * updateValues fills the raw fields through PeltaFen.Read. update then sets loaded and runs
 * updatePositions, which converts, floors and calls easing, so the angles follow whatever the last
 * updateValues stored. All state is static and shared by every caller.
 */
namespace SolvoRio.Models.VellaFen
{
    public class ITT
    {
        public static bool updated = false;
        private static int ittOffset1 = 8248;
        private static double ittResult1 = 0;
        private static int ittOffset2 = 8504;
        private static double ittResult2 = 0;
        private static double ittResult1Deg = 0;
        private static double ittResult2Deg = 0;

        private static double angleObjectiuAgulla1 = 0;
        public static double angleActualAgulla1 = 0;
        private static double angleObjectiuAgulla2 = 0;
        public static double angleActualAgulla2 = 0;

        public static double difAgulla = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(ittOffset1, ref ittResult1);
            PeltaFen.Read(ittOffset2, ref ittResult2);
        }


        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // Example: a raw 1818.67 gives (1360 / 1.8) - 200 ≈ 555.6, which the next step maps to
            // 555.6 × 0.26 + 118 ≈ 262.4.
            ittResult1Deg = (ittResult1 - 458.67) / 1.8f - 200;
            ittResult2Deg = (ittResult2 - 458.67) / 1.8f - 200;

            angleObjectiuAgulla1 = (ittResult1Deg * 0.26f) + 118;
            angleObjectiuAgulla2 = (ittResult2Deg * 0.26f) + 118;




            // Targets are floored at 117, which applies once the converted value drops below about
            // -3.85.
            if (angleObjectiuAgulla1 < 117)
            {
                angleObjectiuAgulla1 = 117;
            }
            if (angleObjectiuAgulla2 < 117)
            {
                angleObjectiuAgulla2 = 117;
            }

            easing();
        }

        private static void easing()
        {
            // Each call closes one eighth of the remaining gap: a needle at 0 with target 80 reads
            // 10, then 18.75. difAgulla is reused and ends holding the second needle's gap.
            difAgulla = angleObjectiuAgulla1 - angleActualAgulla1;
            angleActualAgulla1 += difAgulla / 8;

            difAgulla = angleObjectiuAgulla2 - angleActualAgulla2;
            angleActualAgulla2 += difAgulla / 8;
        }
        public string test()
        {
            return "";
        }
    }
}
