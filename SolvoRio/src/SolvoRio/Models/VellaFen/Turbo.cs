/*
 * Converts one raw reading into a single eased needle angle. updateValues reads it, and update
 * sets loaded and runs updatePositions, then easing.
 */
namespace SolvoRio.Models.VellaFen
{
    public class Turbo
    {
        public static bool updated = false;
        private static int turboOffset = 0x3850;
        private static double turboResult = 0;
        private static double turbo = 0;

        private static double angleObjectiuAgulla = 0;
        public static double angleActualAgulla = 0;

        public static double difAgulla = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(turboOffset, ref turboResult);
        }

        public static void update()
        {
            loaded = true;
            updatePositions();
        }



        public static void updatePositions()
        {
            // The reading is offset by 458.67 and floored at 1300, so the needle rests at -130.
            // Example: 2058.67 gives 1600, then 300 × 0.52 - 130 = 26.
            turbo = (turboResult - 458.67);
            if (turbo < 1300)
            {
                turbo = 1300;
            }
            angleObjectiuAgulla = (turbo - 1300) * (0.52f) - 130;

            easing();
        }

        private static void easing()
        {
            // Closes one eighth of the remaining gap each call.
            difAgulla = angleObjectiuAgulla - angleActualAgulla;
            angleActualAgulla += difAgulla / 8;
        }
        public string test()
        {
            return "";
        }
    }
}
