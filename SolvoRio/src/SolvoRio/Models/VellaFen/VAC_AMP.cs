/*
 * Produces eased vacuum and ammeter needle angles and also gathers several switch and light
 * readings. updateValues reads all raw values and splits the light word into individual bits.
 * update sets loaded and runs updatePositions, which scales and clamps the two gauges and calls
 * easing. All fields are static.
 */
using System;
using System.Collections;

namespace SolvoRio.Models.VellaFen
{
    public class VAC_AMP
    {

        public static bool updated = false;
        private static int vacOffset = 0x0b18;
        private static double vacResult = 0;
        private static int ampOffset = 0x282c;
        private static double ampResult = 0;
        // LIGHTS VIEW COCKPIT 
        private static int engineCombustionOffset = 0x894;
        private static short engineCombustionResult = 0;
        private static int lightsOffset = 0x0D0C;
        private static short lightsResult = 0;
        private static byte[] lightsResultBytes = new byte[2];
        private static BitArray lightsResultBits;

        private static int alternatorOffset = 0x3101;
        private static byte alternatorResult = 0;
        private static int fuelPumpOffset = 0x3104;
        private static byte fuelPumpResult = 0;

        private static int pitotHeatOffset = 0x29C;
        private static byte pitotHeatResult = 0;


        private static double vacAgulla = 0;
        private static double ampAgulla = 0;

        private static float angleObjectiuVac = 0;
        public static float angleActualVac = 0;
        public static float difVac = 0;

        public static float angleObjectiuAmp = 0;
        public static float angleActualAmp = 0;
        public static float difAmp = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(vacOffset, ref vacResult);
            PeltaFen.Read(ampOffset, ref ampResult);
            // LIGHTS VIEW COCKPIT
            PeltaFen.Read(lightsOffset, ref lightsResult);
            PeltaFen.Read(engineCombustionOffset, ref engineCombustionResult);
            PeltaFen.Read(alternatorOffset, ref alternatorResult);
            PeltaFen.Read(pitotHeatOffset, ref pitotHeatResult);
            PeltaFen.Read(fuelPumpOffset, ref fuelPumpResult);

            // BitConverter.GetBytes uses the platform byte order. On little-endian machines the
            // low byte comes first, so BitArray index 0 is the lowest bit of lightsResult and
            // index 15 the highest.
            lightsResultBytes = System.BitConverter.GetBytes(lightsResult);
            lightsResultBits = new BitArray(lightsResultBytes);
        }


        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            //VAC
            vacAgulla = (vacResult - 3) * -23.5;
            // Vacuum runs negative from a reading of 3 at 23.5 per unit and is clamped to -90
            // through 5. A reading of 5 gives -47; 7 gives -94, clamped to -90.
            if (vacAgulla > 5)
            {
                vacAgulla = 5;
            }
            else if (vacAgulla < -90)
            {
                vacAgulla = -90;
            }

            //AMP
            if (ampResult >= 0)
            {
                // Charge uses a steeper scale than discharge: 13 gives 20, while -13 gives -12.5.
                ampAgulla = ampResult * 2 / 1.3;
            }
            else
            {
                ampAgulla = ampResult * 1.25 / 1.3;
            }
            // A fixed 1.5 offset is added before clamping to ±46, so 13 ends at 21.5 and 0 at 1.5.
            ampAgulla += 1.5;

            if (ampAgulla < -46)
            {
                ampAgulla = -46;
            }
            else if (ampAgulla > 46)
            {
                ampAgulla = 46;
            }



            angleObjectiuAmp = Convert.ToSingle(ampAgulla);
            angleObjectiuVac = Convert.ToSingle(vacAgulla);
            easing();
        }

        private static void easing()
        {
            // Each needle closes one eighth of its remaining gap per call.
            difVac = angleObjectiuVac - angleActualVac;
            angleActualVac += difVac / 8;

            difAmp = angleObjectiuAmp - angleActualAmp;
            angleActualAmp += difAmp / 8;
        }
        public string test()
        {
            return "VAC_AMP: " + vacAgulla.ToString() + " - " + angleActualVac.ToString() + ampAgulla.ToString() + " - " + angleActualAmp.ToString() + Environment.NewLine;
        }

    }

}
