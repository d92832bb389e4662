/*
 * Turns one vacuum reading into two eased needle angles on two different scales. updateValues
 * reads it, and update sets loaded and runs updatePositions, then easing.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class VAC
    {

        public static bool updated = false;
        private static int vacOffset = 0xb18;
        private static double vacResult = 0;
        private static double vacAgulla = 0;
        private static double vacAgullaBaron = 0;

        private static float angleObjectiuVac = 0;
        public static float angleActualVac = 0;
        private static float angleObjectiuVacBaron = 0;
        public static float angleActualVacBaron = 0;
        public static float difVac = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(vacOffset, ref vacResult);
        }


        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // Both scales start at a reading of 3, so a reading of 5 gives 41.5 and 35.8.
            vacAgulla = (vacResult - 3) * 20.75;
            vacAgullaBaron = (vacResult - 3) * 17.9;

            // Only the first needle is clamped, to 0 through 83. A reading of 8 gives 103.75,
            // clamped to 83, while the Baron target stays at 89.5.
            if (vacAgulla < 0)
                vacAgulla = 0;
            else if (vacAgulla > 83)
                vacAgulla = 83;

            angleObjectiuVac = Convert.ToSingle(vacAgulla);
            angleObjectiuVacBaron = Convert.ToSingle(vacAgullaBaron);

            easing();
        }

        private static void easing()
        {
            // Both needles close one eighth of their gap per call.
            difVac = angleObjectiuVac - angleActualVac;
            angleActualVac += difVac / 8;

            difVac = angleObjectiuVacBaron - angleActualVacBaron;
            angleActualVacBaron += difVac / 8;
        }
        public string test()
        {
            return "VAC: " + vacAgulla.ToString() + " - " + angleActualVac.ToString() + Environment.NewLine;
        }

    }

}
