/*
 * Drives two bearing needles and a heading card from raw readings, easing each toward its target
 * on every update. The bearing needles use wrap-aware easing so that, in the cases handled, they
 * cross the 0/360 point by the short route; the heading is eased linearly. updateValues refreshes
 * the raw fields, then update sets loaded and runs updatePositions, which sets targets and calls
 * easing.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class RMI
    {

        public static bool updated = false;
        private static int rmiNav1Offset = 0x0c56;
        private static short rmiNav1Result = 0;
        private static int rmiNav2Offset = 0xc5c;
        private static short rmiNav2Result = 0;
        private static int gyroOffset = 0x2b00;
        private static double gyroResult = 0;
        private static double gyroAgulla = 0;

        private static float angleObjectiuRmiNav1 = 0;
        public static float angleActualRmiNav1 = 0;
        private static float difRmiNav1 = 0;
        private static float angleActualRmiNav1_Temp = 0;

        private static float angleObjectiuRmiNav2 = 0;
        public static float angleActualRmiNav2 = 0;
        private static float difRmiNav2 = 0;
        private static float angleActualRmiNav2_Temp = 0;

        private static float angleObjectiuGyro = 0;
        public static float angleActualGyro = 0;
        private static float difGyro = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(rmiNav1Offset, ref rmiNav1Result);
            PeltaFen.Read(rmiNav2Offset, ref rmiNav2Result);
            PeltaFen.Read(gyroOffset, ref gyroResult);
        }


        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // Heading is mirrored, so a reading of 90 places the card at 270.
            gyroAgulla = 360 - gyroResult;

            // The short bearings are used directly as degree targets, with no scaling.
            angleObjectiuRmiNav1 = rmiNav1Result;
            angleObjectiuRmiNav2 = rmiNav2Result;
            angleObjectiuGyro = Convert.ToSingle(gyroAgulla);

            easing();
        }

        private static void easing()
        {
            // Current in (320, 360] with target in [0, 20): the gap runs forward through 360.
            // Current 350 and target 10 give 360 - 350 + 10 = 20, a step of 2.5.
            if (angleActualRmiNav1 > 320 & angleActualRmiNav1 <= 360 & (angleObjectiuRmiNav1 >= 0 & angleObjectiuRmiNav1 < 20))
            {
                difRmiNav1 = 360 - angleActualRmiNav1 + angleObjectiuRmiNav1;
            }
            else if (angleActualRmiNav1 < 80 & angleActualRmiNav1 >= 0 & (angleObjectiuRmiNav1 <= 360 & angleObjectiuRmiNav1 > 320))
            {
                // Opposite case: current in [0, 80) with target in (320, 360] gives a negative
                // gap. Current 10 and target 350 give -10 - 10 = -20, a step of -2.5 down to 7.5.
                difRmiNav1 = 0 - angleActualRmiNav1 - (360 - angleObjectiuRmiNav1);
            }
            else
            {
                difRmiNav1 = angleObjectiuRmiNav1 - angleActualRmiNav1;
            }

            // Steps accumulate in the _Temp field rather than the public angle, so an outside
            // write to angleActualRmiNav1 changes the gap but not the base the step is added to.
            angleActualRmiNav1_Temp += difRmiNav1 / 8;

            // Brings the accumulated angle back into the 0 to 360 range after crossing either end.
            if (angleActualRmiNav1_Temp > 360)
            {
                angleActualRmiNav1_Temp -= 360;
            }
            else if (angleActualRmiNav1_Temp < 0)
            {
                angleActualRmiNav1_Temp = 360 + angleActualRmiNav1_Temp;
            }

            angleActualRmiNav1 = angleActualRmiNav1_Temp;

            //-----------RMI NAV2-----------

            if (angleActualRmiNav2 > 320 & angleActualRmiNav2 <= 360 & (angleObjectiuRmiNav2 >= 0 & angleObjectiuRmiNav2 < 20))
            {
                difRmiNav2 = 360 - angleActualRmiNav2 + angleObjectiuRmiNav2;
            }
            else if (angleActualRmiNav2 < 80 & angleActualRmiNav2 >= 0 & (angleObjectiuRmiNav2 <= 360 & angleObjectiuRmiNav2 > 320))
            {
                difRmiNav2 = 0 - angleActualRmiNav2 - (360 - angleObjectiuRmiNav2);
            }
            else
            {
                difRmiNav2 = angleObjectiuRmiNav2 - angleActualRmiNav2;
            }

            angleActualRmiNav2_Temp += difRmiNav2 / 8;

            if (angleActualRmiNav2_Temp > 360)
            {
                angleActualRmiNav2_Temp -= 360;
            }
            else if (angleActualRmiNav2_Temp < 0)
            {
                angleActualRmiNav2_Temp = 360 + angleActualRmiNav2_Temp;
            }

            angleActualRmiNav2 = angleActualRmiNav2_Temp;

            //Easing de la radio magnetica (gyro)

            difGyro = angleObjectiuGyro - angleActualGyro;
            // The heading has no wrap handling, so a target move from 359 to 1 sweeps back through
            // the whole dial.
            angleActualGyro += difGyro / 8;
        }

        public string test()
        {
            // Debug line; the values after the first pair are joined without separators.
            return "RMI: " + angleActualRmiNav1.ToString() + " - " + angleActualRmiNav2.ToString() + gyroAgulla.ToString() + angleActualGyro.ToString() + Environment.NewLine;
        }

    }

}
