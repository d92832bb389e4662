/*
 * Maps two torque readings onto needle angles and eases them. updateValues reads the values, and
 * update sets loaded and runs updatePositions, which calls easing.
 */
namespace SolvoRio.Models.VellaFen
{
    public class Torque
    {
        public static bool updated = false;
        private static int torqueOffset1 = 2292;
        private static int torqueResult1 = 0;
        private static int torqueOffset2 = 2444;
        private static int torqueResult2 = 0;

        private static double angleObjectiuAgulla1 = 0;
        public static double angleActualAgulla1 = 0;
        private static double angleObjectiuAgulla2 = 0;
        public static double angleActualAgulla2 = 0;

        public static double difAgulla = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(torqueOffset1, ref torqueResult1);
            PeltaFen.Read(torqueOffset2, ref torqueResult2);
        }

        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // Scales a 0 to 16384 range onto 20 to 270 degrees: 8192 gives 145. Values outside
            // that range are not clamped.
            angleObjectiuAgulla1 = (torqueResult1 / 16384f) * 250f + 20f;

            angleObjectiuAgulla2 = (torqueResult2 / 16384f) * 250f + 20f;

            easing();
        }

        private static void easing()
        {
            // Each needle closes one eighth of its gap per call; difAgulla ends holding the second
            // needle's gap.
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
