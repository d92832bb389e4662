/*
 * Computes tachometer needle angles for several gauge variants from two engine speed readings. The
 * first reading is adjusted for magneto setting and, at altitude, for mixture before scaling; the
 * second only feeds the Baron2 needle. updateValues reads the raw values, and update sets loaded
 * and runs updatePositions. updatePositions changes tachometerResult in place, so each call
 * expects a fresh reading; without one, the corrections apply again. easing then moves each needle
 * at its own rate.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class Tachometer
    {
        public static bool updated = false;
        private static int tachometerOffset = 9216;
        private static double tachometerResult = 0;
        private static double tachometerAgulla = 0;

        private static double tachometerAgullaBaron1 = 0;

        private static int tachometerOffset2 = 9472;
        private static double tachometerResult2 = 0;
        private static int magnetosOffset = 2194;
        private static short magnetosResult= 0;
        private static int altimeterOffset = 13092;
        private static int altimeterResult = 0;
        private static int mixtureOffset = 2192;
        private static short mixtureResult = 0;
        private static double tachometerAgullaBaron2 = 0;

        private static float angleObjectiuTachometer = 0;
        private static float incrementTachometerObjectiu = 0;
        private static float incrementTachometerActual = 0;
        private static float angleObjectiuTachometerBaron1 = 0;
        private static float angleObjectiuTachometerBaron2 = 0;
        public static float angleObjectiuTachometerEagletP92 = 0;
        public static float angleActualTachometer = 0;
        public static float angleActualTachometerBaron1 = 0;
        public static float angleActualTachometerBaron2 = 0;
        public static float angleActualTachometerEagletP92 = 0;
        private static float difTachometer = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(tachometerOffset, ref tachometerResult);
            PeltaFen.Read(tachometerOffset2, ref tachometerResult2);

            //Corregir RPM
            PeltaFen.Read(magnetosOffset, ref magnetosResult);
            PeltaFen.Read(altimeterOffset, ref altimeterResult);
            PeltaFen.Read(mixtureOffset, ref mixtureResult);
        }

        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // Magneto setting 1 takes 120 off the reading and setting 2 takes 155; any other value
            // leaves it unchanged.
            if (magnetosResult == 1)
            {
                tachometerResult -= 120;
            }
            if (magnetosResult == 2)
            {
                tachometerResult -= 155;
            }
            // Mixture only matters at 1000 or more. The boost target peaks at 100 when mixture is
            // 14000. It falls to 0 at 16000 and below 0 past it (16384 gives -19.2), and to 0 at
            // 10000 on the lean side.
            if (altimeterResult >= 1000)
            {
                if (mixtureResult >= 14000) //RICH 16384
                {
                    incrementTachometerObjectiu = (100 * ((16000 - mixtureResult) / 2000.0f));
                }
                else if (mixtureResult >= 10000) //LEAN 4096
                {
                    incrementTachometerObjectiu = (100 * ((mixtureResult - 10000) / 4000.0f));
                }
                else //IDLE CUTOFF
                {
                    incrementTachometerObjectiu = 0;
                }
                // Adds the eased boost left by the previous easing, not the target just set, so
                // the change builds up gradually.
                tachometerResult += incrementTachometerActual;
            }
            // The corrections can push the reading below zero, so it is floored at 0.
            if (tachometerResult < 0)
            {
                tachometerResult = 0;
            }

            // Example at 2500: main needle 24.5 × 7.14 ≈ 174.9, Baron 24.98 × 7.28 ≈ 181.9,
            // EagletP92 24.98 × 3.4285 ≈ 85.6.
            tachometerAgulla = ((tachometerResult - 50.0) / 100) * 7.14;
            angleObjectiuTachometerBaron1 = Convert.ToSingle(((tachometerResult - 2.0) / 100) * 7.28);
            angleObjectiuTachometerBaron2 = Convert.ToSingle(((tachometerResult2 - 2.0) / 100) * 7.28);
            angleObjectiuTachometerEagletP92 = Convert.ToSingle(((tachometerResult - 2.0) / 100) * 3.4285);


            angleObjectiuTachometer = Convert.ToSingle(tachometerAgulla);


            easing();
        }

        private static void easing()
        {
            // The main needle closes a third of its gap per call and the EagletP92 needle one
            // eighth.
            difTachometer = angleObjectiuTachometer - angleActualTachometer;
            angleActualTachometer += difTachometer / 3;

            difTachometer = angleObjectiuTachometerEagletP92 - angleActualTachometerEagletP92;
            angleActualTachometerEagletP92 += difTachometer / 8;

            difTachometer = incrementTachometerObjectiu - incrementTachometerActual;

            // 256 / 2 is integer 128, so the boost moves only 1/128 of its gap per call.
            incrementTachometerActual += difTachometer / (256 / 2);

            difTachometer = angleObjectiuTachometerBaron1 - angleActualTachometerBaron1;

            // Within 15 degrees the Baron needles close a thirty-second of the gap. Farther out
            // they move a fixed 0.5 degree per call, so a gap of 100 takes about 170 calls to come
            // within range.
            if (Math.Abs(difTachometer) < 15)
            {
                angleActualTachometerBaron1 += difTachometer / 32;
            }
            else
            {
                angleActualTachometerBaron1 += difTachometer > 0 ? 0.5f : -0.5f;
            }

            difTachometer = angleObjectiuTachometerBaron2 - angleActualTachometerBaron2;

            if (Math.Abs(difTachometer) < 15)
            {
                angleActualTachometerBaron2 += difTachometer / 32;
            }
            else
            {
                angleActualTachometerBaron2 += difTachometer > 0 ? 0.5f : -0.5f;
            }
        }

        public string test()
        {
            return "Tachometer: " + tachometerAgulla.ToString() + " - " + angleActualTachometer.ToString() + Environment.NewLine;
        }

    }

}
