/*
 * Turns two raw readings into eased angles for an aircraft symbol and a ball, and zeroes the
 * symbol when the battery value is zero. updateValues reads the three raw fields. update sets
 * loaded and runs updatePositions, which scales, clamps, sets on_off and calls easing.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class TurnCoordinator
    {

        public static bool updated = false;
        private static int tcAvioOffset = 892;
        private static short tcAvioResult = 0;
        private static int tcPilotaOffset = 878;
        private static byte tcPilotaResult = 0;
        private static int battOffset = 10268;
        private static int battResult = 0;
        private static double tcAvio = 0;
        private static double tcPilota = 0;
        private static bool batt = true;

        private static float angleObjectiuTcAvio = 0;
        public static float angleActualTcAvio = 0;
        public static float difTcAvio = 0;

        public static float angleObjectiuTcPilota = 0;
        public static float angleActualTcPilota = 0;
        public static float difTcPilota = 0;

        public static bool on_off = true;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(tcAvioOffset, ref tcAvioResult);
            PeltaFen.Read(tcPilotaOffset, ref tcPilotaResult);
            PeltaFen.Read(battOffset, ref battResult);
        }


        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // The byte is treated as signed: 0 to 127 maps to 0 to 1, and 128 to 255 maps to about
            // -1.01 to -0.008, so 200 gives -56/127 ≈ -0.44. Both ends are clamped to ±0.8.
            if (tcPilotaResult >= 0 & tcPilotaResult < 128)
            {
                tcPilota = tcPilotaResult / 127.0;
                if (tcPilota > 0.8)
                {
                    tcPilota = 0.8;

                }

            }
            else if (tcPilotaResult > 127)
            {
                tcPilota = (tcPilotaResult - 256) / 127.0;
                if (tcPilota < -0.8)
                {
                    tcPilota = -0.8;
                }
            }



            // Any nonzero battery value counts as on.
            batt = Convert.ToBoolean(battResult);
            if (batt)
            {
                // Scaled by 24.3 and clamped to ±50, so a reading of 972 gives 40.
                tcAvio = tcAvioResult / 24.3;
                if (tcAvio < -50)
                {
                    tcAvio = -50;
                }
                else if (tcAvio > 50)
                {
                    tcAvio = 50;
                }

                on_off = true;
            }
            else if (!batt)
            {
                // With no power the symbol's target returns to 0 and on_off reports off.
                tcAvio = 0;
                on_off = false;

            }




            angleObjectiuTcAvio = Convert.ToSingle(tcAvio);
            angleObjectiuTcPilota = Convert.ToSingle(tcPilota);

            easing();
        }

        private static void easing()
        {
            difTcAvio = angleObjectiuTcAvio - angleActualTcAvio;



            // A gap over 45, such as a swing from 0 to 50, is crossed at once rather than eased;
            // smaller gaps close one eighth per call.
            if (Math.Abs(difTcAvio) > 45)
            {
                angleActualTcAvio = angleObjectiuTcAvio;
            }
            else
            {
                angleActualTcAvio += difTcAvio / 8;
            }


            difTcPilota = angleObjectiuTcPilota - angleActualTcPilota;
            // The ball always eases at one eighth per call, with no jump.
            angleActualTcPilota += difTcPilota / 8;
        }
        public string test()
        {
            return "TURNCOORDINATOR: " + tcAvio.ToString() + " - " + angleActualTcAvio.ToString() + " - " + tcPilota.ToString() + angleActualTcPilota.ToString() + Environment.NewLine;
        }

    }

}
