/*
 * Maps propeller, engine speed and N1 readings for two engines into six needle angles and eases
 * each toward its target. updateValues reads the raw values through PeltaFen.Read. update sets
 * loaded and runs updatePositions, which computes every target and calls easing once, so angles
 * move one step per update call. All fields are static, so every instance and caller shares one
 * set of readings and angles.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class PropRPM
    {
        public static bool updated = false;
        private static int PropRPMOffset1 = 2200;
        private static short PropRPMResult1 = 0;
        private static int PropRPMOffset2 = 0x930;
        private static short PropRPMResult2 = 0;
        private static int RPMOffset1 = 2248;
        private static short RPMResult1 = 0;
        private static int RPMOffset2 = 2400;
        private static short RPMResult2 = 0;
        private static int RPMFractionOffset1 = 0x2408;
        private static double RPMFractionResult1 = 0;
        private static int RPMFractionOffset2 = 0x2508;
        private static double RPMFractionResult2 = 0;
        private static int RPMN1Offset1 = 0x2010;
        private static double RPMN1Result1 = 0;
        private static int RPMN1Offset2 = 0x2110;
        private static double RPMN1Result2 = 0;

        private static double angleObjectiuAgulla1 = 0;
        public static double angleActualAgulla1 = 0;
        private static double angleObjectiuAgulla2 = 0;
        public static double angleActualAgulla2 = 0;
        private static double angleObjectiuAgullaRPM1 = 0;
        public static double angleActualAgullaRPM1 = 0;
        private static double angleObjectiuAgullaRPM2 = 0;
        public static double angleActualAgullaRPM2 = 0;

        private static double angleObjectiuARPM1 = 0;
        public static double angleActualARPM1 = 0;
        private static double angleObjectiuARPM2 = 0;
        public static double angleActualARPM2 = 0;

        public static double difAgulla = 0;

        private static int tachometerOffset = 9216;
        private static double tachometerResult = 0;
        private static int tachometerOffset2 = 9472;
        private static double tachometerResult2 = 0;


        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(PropRPMOffset1, ref PropRPMResult1);
            PeltaFen.Read(PropRPMOffset2, ref PropRPMResult2);
            PeltaFen.Read(RPMOffset1, ref RPMResult1);
            PeltaFen.Read(RPMOffset2, ref RPMResult2);
            PeltaFen.Read(tachometerOffset, ref tachometerResult);
            PeltaFen.Read(tachometerOffset2, ref tachometerResult2);
            PeltaFen.Read(RPMN1Offset1, ref RPMN1Result1);
            PeltaFen.Read(RPMN1Offset2, ref RPMN1Result2);
        }


        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // Raw values are scaled against 16384 onto 305 degrees: 8192 gives 152.5 and 16384
            // gives 305. The short is divided by a float literal, so the result keeps its fraction
            // instead of truncating.
            angleObjectiuAgulla1 = (PropRPMResult1 / 16384f) * 305f;
            angleObjectiuAgulla2 = (PropRPMResult2 / 16384f) * 305f;

            // The tachometer angle starts at 35 and adds 0.85 per hundred: 2500 gives 56.25.
            // Convert.ToSingle narrows the value to float before it is stored back in a double.
            angleObjectiuAgullaRPM1 = Convert.ToSingle((tachometerResult / 100.0) * 0.85) + 35;
            angleObjectiuAgullaRPM2 = Convert.ToSingle((tachometerResult2 / 100.0) * 0.85) + 35;
            // Capped at 338, which a reading of about 35,647 or more reaches; there is no lower
            // clamp.
            if (angleObjectiuAgullaRPM1 > 338)
            {
                angleObjectiuAgullaRPM1 = 338;
            }
            if (angleObjectiuAgullaRPM2 > 338)
            {
                angleObjectiuAgullaRPM2 = 338;
            }

            // N1 angle is 39 plus 2.48 per unit, so 100 gives 287; no clamp applies in either
            // direction.
            angleObjectiuARPM1 = (RPMN1Result1 * 2.48f) + 39;
            angleObjectiuARPM2 = (RPMN1Result2 * 2.48f) + 39;
            
            easing();
        }

        private static void easing()
        {
            // Every needle moves one eighth of its remaining gap per call, an exponential approach
            // that narrows the gap without ever closing it exactly. difAgulla is a shared scratch
            // value and is left holding the last needle's gap.
            difAgulla = angleObjectiuAgulla1 - angleActualAgulla1;
            angleActualAgulla1 += difAgulla / 8;

            difAgulla = angleObjectiuAgulla2 - angleActualAgulla2;
            angleActualAgulla2 += difAgulla / 8;

            difAgulla = angleObjectiuAgullaRPM1 - angleActualAgullaRPM1;
            angleActualAgullaRPM1 += difAgulla / 8;

            difAgulla = angleObjectiuAgullaRPM2 - angleActualAgullaRPM2;
            angleActualAgullaRPM2 += difAgulla / 8;

            difAgulla = angleObjectiuARPM1 - angleActualARPM1;
            angleActualARPM1 += difAgulla / 8;

            difAgulla = angleObjectiuARPM2 - angleActualARPM2;
            angleActualARPM2 += difAgulla / 8;
        }
        /// <summary>
        /// Instance method returning an empty string; the class keeps no instance state.
        /// </summary>
        public string test()
        {
            return "";
        }

    }
}
