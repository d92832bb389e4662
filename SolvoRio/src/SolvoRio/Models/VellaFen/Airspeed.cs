/*
 * Reads one raw airspeed through PeltaFen.Read, divides it by 128, and runs that speed through a
 * separate piecewise-linear curve for each dial face to get its target angle. updateValues fills
 * the raw field, and update then sets loaded, computes every target and eases every needle one
 * step, so updateValues must run first or the previous read is reused. All state is static and
 * shared, and callers read the public eased degree and radian fields after each update.
 */
using System;
using SolvoRio;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Converts one raw airspeed into target angles for eight dial faces. Each needle is eased
    /// independently and exposed in both degrees and radians.
    /// </summary>
    public class Airspeed
    {
        public static bool updated = false;

        /// <summary>
        /// Passed to PeltaFen.Read, which fills airspeedResult by ref with the raw integer.
        /// </summary>
        const int airspeedOffset = 700;
        static int airspeedResult = 0;

        /// <summary>
        /// Set once per update, and every curve below reads this one value. The cast before
        /// dividing keeps the fraction, so raw 12864 gives 100.5.
        /// </summary>
        static float airspeed = 0;

        /// <summary>
        /// Each face has four fields: the private target, the eased angle in degrees, that angle in
        /// radians, and the last gap between target and eased angle. The gap is written only in
        /// easing. All start at 0, so after start-up the needles sweep up from zero.
        /// </summary>
        static float angleObjectiuCessna172Agulla1 = 0;
        public static float angleActualCessna172Agulla1 = 0;
        public static float angleActualCessna172Agulla1Rad = 0;
        public static float difCessna172Agulla1 = 0;

        static float angleObjectiuCessna182Agulla1 = 0;
        public static float angleActualCessna182Agulla1 = 0;
        public static float angleActualCessna182Agulla1Rad = 0;
        public static float difCessna182Agulla1 = 0;

        static float angleObjectiuMooneyAgulla1 = 0;
        public static float angleActualMooneyAgulla1 = 0;
        public static float angleActualMooneyAgulla1Rad = 0;
        public static float difMooneyAgulla1 = 0;

        static float angleObjectiuGenericAgulla1 = 0;
        public static float angleActualGenericAgulla1 = 0;
        public static float angleActualGenericAgulla1Rad = 0;
        public static float difGenericAgulla1 = 0;

        static float angleObjectiuGeneric400Agulla1 = 0;
        public static float angleActualGeneric400Agulla1 = 0;
        public static float angleActualGeneric400Agulla1Rad = 0;
        public static float difGeneric400Agulla1 = 0;

        static float angleObjectiuGeneric600Agulla1 = 0;
        public static float angleActualGeneric600Agulla1 = 0;
        public static float angleActualGeneric600Agulla1Rad = 0;
        public static float difGeneric600Agulla1 = 0;

        static float angleObjectiuBaron58Agulla1 = 0;
        public static float angleActualBaron58Agulla1 = 0;
        public static float angleActualBaron58Agulla1Rad = 0;
        public static float difBaron58Agulla1 = 0;

        static float angleObjectiuEagletp92 = 0;
        public static float angleActualEagletp92 = 0;
        public static float angleActualEagletp92Rad = 0;
        public static float difEagletp92 = 0;

        public static bool loaded = false;

        /// <summary>
        /// Only fetches the raw value, and no angle changes until update runs.
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(Airspeed.airspeedOffset, ref Airspeed.airspeedResult);
        }

        /// <summary>
        /// loaded turns true on the first call even if no read has happened yet, in which case the
        /// speed is 0 and every target is 0.
        /// </summary>
        public static void update()
        {
            Airspeed.loaded = true;

            Airspeed.updatePositions();
        }
        /// <summary>
        /// Private, so update is its only entry. It always ends in easing, so each call moves every
        /// needle one step.
        /// </summary>
        static void updatePositions()
        {

            // Example: raw 12800 gives 100.
            Airspeed.airspeed = (float)Airspeed.airspeedResult / 128;

            // Cessna 172
            if (Airspeed.airspeed < 41)
            {
                // Up to 40 the scale is 0.6 per unit, so 40 lands on 24, where the next band
                // starts. This band has no lower bound, so a negative raw value gives a negative
                // target.
                Airspeed.angleObjectiuCessna172Agulla1 = Airspeed.airspeed * 0.6f;
            }
            else if (Airspeed.airspeed > 40 & Airspeed.airspeed < 101)
            {
                // From 40 to 100 the scale opens to 2.4 per unit: 70 gives 24 + 30*2.4 = 96, and
                // 100 gives 168.
                Airspeed.angleObjectiuCessna172Agulla1 = 24 + ((Airspeed.airspeed-40) * 2.4f);
            }
            else if (Airspeed.airspeed > 100 & Airspeed.airspeed < 201)
            {
                // From 100 to 200 it is 1.6 per unit: 150 gives 168 + 80 = 248, and 200 reaches
                // 328.
                Airspeed.angleObjectiuCessna172Agulla1 = 168 + ((Airspeed.airspeed - 100) * 1.6f);
            }
            else if (Airspeed.airspeed > 200)
            {
                Airspeed.angleObjectiuCessna172Agulla1 = 330;
            }
            // Cessna 182
            if (Airspeed.airspeed < 41)
            {
                // The Cessna 182, Mooney and Generic blocks repeat the Cessna 172 bands and
                // factors exactly, so all four targets are always equal.
                Airspeed.angleObjectiuCessna182Agulla1 = Airspeed.airspeed * 0.6f;
            }
            else if (Airspeed.airspeed > 40 & Airspeed.airspeed < 101)
            {
                Airspeed.angleObjectiuCessna182Agulla1 = 24 + ((Airspeed.airspeed - 40) * 2.4f);
            }
            else if (Airspeed.airspeed > 100 & Airspeed.airspeed < 201)
            {
                Airspeed.angleObjectiuCessna182Agulla1 = 168 + ((Airspeed.airspeed - 100) * 1.6f);
            }
            else if (Airspeed.airspeed > 200)
            {
                Airspeed.angleObjectiuCessna182Agulla1 = 330;
            }
            // Mooney
            if (Airspeed.airspeed < 41)
            {
                Airspeed.angleObjectiuMooneyAgulla1 = Airspeed.airspeed * 0.6f;
            }
            else if (Airspeed.airspeed > 40 & Airspeed.airspeed < 101)
            {
                Airspeed.angleObjectiuMooneyAgulla1 = 24 + ((Airspeed.airspeed - 40) * 2.4f);
            }
            else if (Airspeed.airspeed > 100 & Airspeed.airspeed < 201)
            {
                Airspeed.angleObjectiuMooneyAgulla1 = 168 + ((Airspeed.airspeed - 100) * 1.6f);
            }
            else if (Airspeed.airspeed > 200)
            {
                Airspeed.angleObjectiuMooneyAgulla1 = 330;
            }
            // Generic
            if (Airspeed.airspeed < 41)
            {
                Airspeed.angleObjectiuGenericAgulla1 = Airspeed.airspeed * 0.6f;
            }
            else if (Airspeed.airspeed > 40 & Airspeed.airspeed < 101)
            {
                Airspeed.angleObjectiuGenericAgulla1 = 24 + ((Airspeed.airspeed - 40) * 2.4f);
            }
            else if (Airspeed.airspeed > 100 & Airspeed.airspeed < 201)
            {
                Airspeed.angleObjectiuGenericAgulla1 = 168 + ((Airspeed.airspeed- 100) * 1.6f);
            }
            else if (Airspeed.airspeed > 200)
            {
                Airspeed.angleObjectiuGenericAgulla1 = 330;
            }
            // Generic 400
            if (Airspeed.airspeed < 81)
            {
                // Up to 80 the scale is 0.28 per unit, which reaches 22.4, just under the 22.5
                // where the next band starts.
                Airspeed.angleObjectiuGeneric400Agulla1 = Airspeed.airspeed * 0.28f;
            }
            else if (Airspeed.airspeed > 80 & Airspeed.airspeed < 241)
            {
                // From 80 to 240 it is 1.125 per unit: 160 gives 22.5 + 90 = 112.5, and 240
                // reaches 202.5.
                Airspeed.angleObjectiuGeneric400Agulla1 = 22.5f + ((Airspeed.airspeed - 80) * 1.125f);
            }
            else if (Airspeed.airspeed > 240 & Airspeed.airspeed < 321)
            {
                // From 240 to 320 it is 0.725 per unit, starting at 204 and reaching 262 at 320.
                Airspeed.angleObjectiuGeneric400Agulla1 = 204 + ((Airspeed.airspeed - 240) * 0.725f);
            }
            else if (Airspeed.airspeed > 320 & Airspeed.airspeed < 401)
            {
                // From 320 to 400 it is 0.7 per unit from 266, which reaches 322 at 400, the same
                // value the last band pins.
                Airspeed.angleObjectiuGeneric400Agulla1 = 266 + ((Airspeed.airspeed - 320) * 0.7f);
            }
            else if (Airspeed.airspeed > 399)
            {
                // This test overlaps the previous band, but that band is checked first, so only
                // speeds of 401 and up land here.
                Airspeed.angleObjectiuGeneric400Agulla1 = 322;
            }
            // Generic 600
            if (Airspeed.airspeed < 121)
            {
                // Up to 120 the scale is 0.19 per unit, giving 22.8 at 120.
                Airspeed.angleObjectiuGeneric600Agulla1 = Airspeed.airspeed * 0.19f;
            }
            else if (Airspeed.airspeed > 120 & Airspeed.airspeed < 361)
            {
                // From 120 to 360 it is 0.75 per unit: 240 gives 22.5 + 90 = 112.5, the same angle
                // the Generic 400 face shows at 160.
                Airspeed.angleObjectiuGeneric600Agulla1 = 22.5f + ((Airspeed.airspeed - 120) * 0.75f);
            }
            else if (Airspeed.airspeed > 360 & Airspeed.airspeed < 481)
            {
                // From 360 to 480 it is 0.52 per unit from 204, reaching 266.4 at 480.
                Airspeed.angleObjectiuGeneric600Agulla1 = 204 + ((Airspeed.airspeed - 360) * 0.52f);
            }
            else if (Airspeed.airspeed > 480 & Airspeed.airspeed < 601)
            {
                // From 480 to 600 it is 0.46 per unit from 266, reaching 321.2 at 600.
                Airspeed.angleObjectiuGeneric600Agulla1 = 266 + ((Airspeed.airspeed - 480) * 0.46f);
            }
            else if (Airspeed.airspeed > 599)
            {
                // As on the Generic 400 face, the previous band takes everything below 601, so
                // only 601 and up are pinned at 322.
                Airspeed.angleObjectiuGeneric600Agulla1 = 322;
            }
            // Baron 58
            if (Airspeed.airspeed < 41)
            {
                // Up to 40 the scale is 0.25 per unit, giving 10 at 40, where the next band
                // starts.
                Airspeed.angleObjectiuBaron58Agulla1 = Airspeed.airspeed * 0.25f;
            }
            else if (Airspeed.airspeed > 40 & Airspeed.airspeed < 135)
            {
                // From 40 to 135 it is 1.69 per unit: 100 gives 10 + 60*1.69 = 111.4. Approaching
                // 135 it nears 170.55, the start of the next band.
                Airspeed.angleObjectiuBaron58Agulla1 = 10f + ((Airspeed.airspeed - 40) * 1.69f);
            }
            else if (Airspeed.airspeed >= 135 & Airspeed.airspeed < 261)
            {
                // This band and the next use >=, so 135 and 261 each fall in exactly one band.
                // Just below 261 this gives about 329.9, against the pinned 330.
                Airspeed.angleObjectiuBaron58Agulla1 = 170.55f + ((Airspeed.airspeed - 135) * 1.265f);
            }
            else if (Airspeed.airspeed >= 261)
            {
                Airspeed.angleObjectiuBaron58Agulla1 = 330;
            }
            // Eagle TP 92
            if (Airspeed.airspeed <= 20)
            {
                // This face uses <= on its upper bounds, so 20 gives 10 and belongs to this first
                // band.
                Airspeed.angleObjectiuEagletp92 = Airspeed.airspeed * 0.5f;
            }
            else if (Airspeed.airspeed > 20 & Airspeed.airspeed <= 40)
            {
                // From 20 to 40 it is 1.83 per unit, reaching 46.6 at 40, where the next band
                // starts.
                Airspeed.angleObjectiuEagletp92 = 10f + ((Airspeed.airspeed - 20) * 1.83f);
            }
            else if (Airspeed.airspeed > 40 & Airspeed.airspeed <= 159)
            {
                // From 40 to 159 it is 2.48 per unit: 100 gives 46.6 + 148.8 = 195.4, and 159
                // gives about 341.7.
                Airspeed.angleObjectiuEagletp92 = 46.6f + ((Airspeed.airspeed - 40) * 2.48f);
            }
            else if (Airspeed.airspeed > 159)
            {
                // Above 159 the target jumps to 345, the highest target of any face.
                Airspeed.angleObjectiuEagletp92 = 345;
            }

            Airspeed.easing();
        }

        /// <summary>
        /// Each needle closes an eighth of its gap per call. A gap of 80 moves 10, then 8.75, and
        /// the needle never lands exactly on the target. There is no wrap handling because no
        /// target exceeds 345.
        /// </summary>
        static void easing()
        {
            // Each needle reads and writes only its own fields, so the order of these pairs does
            // not matter. Starting from 0 with a target of 168, one call leaves the needle at 21
            // and the next at about 39.4.
            Airspeed.difMooneyAgulla1 = Airspeed.angleObjectiuMooneyAgulla1 - Airspeed.angleActualMooneyAgulla1;
            Airspeed.angleActualMooneyAgulla1 += (Airspeed.difMooneyAgulla1 / 8);

            Airspeed.difCessna172Agulla1 = Airspeed.angleObjectiuCessna172Agulla1 - Airspeed.angleActualCessna172Agulla1;
            Airspeed.angleActualCessna172Agulla1 = Airspeed.angleActualCessna172Agulla1 + (Airspeed.difCessna172Agulla1 / 8);

            Airspeed.difCessna182Agulla1 = Airspeed.angleObjectiuCessna182Agulla1 - Airspeed.angleActualCessna182Agulla1;
            Airspeed.angleActualCessna182Agulla1 = Airspeed.angleActualCessna182Agulla1 + (Airspeed.difCessna182Agulla1 / 8);

            Airspeed.difGenericAgulla1 = Airspeed.angleObjectiuGenericAgulla1 - Airspeed.angleActualGenericAgulla1;
            Airspeed.angleActualGenericAgulla1 += (Airspeed.difGenericAgulla1 / 8);

            Airspeed.difGeneric400Agulla1 = Airspeed.angleObjectiuGeneric400Agulla1 - Airspeed.angleActualGeneric400Agulla1;
            Airspeed.angleActualGeneric400Agulla1 += (Airspeed.difGeneric400Agulla1 / 8);

            Airspeed.difGeneric600Agulla1 = Airspeed.angleObjectiuGeneric600Agulla1 - Airspeed.angleActualGeneric600Agulla1;
            Airspeed.angleActualGeneric600Agulla1 += (Airspeed.difGeneric600Agulla1 / 8);

            Airspeed.difBaron58Agulla1 = Airspeed.angleObjectiuBaron58Agulla1 - Airspeed.angleActualBaron58Agulla1;
            Airspeed.angleActualBaron58Agulla1 += (Airspeed.difBaron58Agulla1 / 8);

            Airspeed.difEagletp92 = Airspeed.angleObjectiuEagletp92 - Airspeed.angleActualEagletp92;
            Airspeed.angleActualEagletp92 += (Airspeed.difEagletp92 / 8);

            // Radians are taken after easing so they match this call's degree values.
            Airspeed.angleActualMooneyAgulla1Rad = MathHelper.ToRadians(Airspeed.angleActualMooneyAgulla1);
            Airspeed.angleActualCessna172Agulla1Rad = MathHelper.ToRadians(Airspeed.angleActualCessna172Agulla1);
            Airspeed.angleActualCessna182Agulla1Rad = MathHelper.ToRadians(Airspeed.angleActualCessna182Agulla1);
            Airspeed.angleActualGenericAgulla1Rad = MathHelper.ToRadians(Airspeed.angleActualGenericAgulla1);
            Airspeed.angleActualGeneric400Agulla1Rad = MathHelper.ToRadians(Airspeed.angleActualGeneric400Agulla1);
            Airspeed.angleActualGeneric600Agulla1Rad = MathHelper.ToRadians(Airspeed.angleActualGeneric600Agulla1);
            Airspeed.angleActualBaron58Agulla1Rad = MathHelper.ToRadians(Airspeed.angleActualBaron58Agulla1);
            Airspeed.angleActualEagletp92Rad = MathHelper.ToRadians(Airspeed.angleActualEagletp92);

        }
        /// <summary>
        /// An instance method that reads only static fields. It reports the speed and the Generic
        /// 600 eased angle, and nothing for the other faces.
        /// </summary>
        public string test()
        {
            return "Airspeed: " + Airspeed.airspeed.ToString() + " - " + Airspeed.angleActualGeneric600Agulla1.ToString() + Environment.NewLine;
        }
    }
}
