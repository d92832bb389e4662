/*
 * Reads raw flap, flap-notch, trim, rudder and aileron values through PeltaFen and turns them into
 * eased indicator positions. updateValues only fills the static raw fields. update sets loaded and
 * calls updatePositions, which converts the raw values into targets and then runs one easing step,
 * so the public Actual fields move once per update call even when no new read happened in between.
 * All fields are static, so every instance and caller shares one set of positions.
 */
using System;
using SolvoRio.Models.General;
using static SolvoRio.Models.General.Cockpit;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Trim, flap, rudder and aileron indicator positions; the cockpit type is fixed at Cessna172,
    /// so the Cessna182 flap curve never runs.
    /// </summary>
    public class FlapsTrim
    {
        public static bool updated = false;

        /// <summary>
        /// Only this initializer picks the flap curve in updatePositions; nothing in the class
        /// reassigns it.
        /// </summary>
        static CockpitType ct = CockpitType.Cessna172;


        private static int flapOffset = 0x0bdc;
        /// <summary>
        /// Divided by 16383 in updatePositions, so a reading of 16383 means fully extended (1.0)
        /// and 8192 about 0.5.
        /// </summary>
        private static short flapResult = 0;
        private static int flapNotchesOffset = 0x3bf8;
        private static short flapNotchesResult = 0;

        private static int trimOffset = 0x0BC2;
        /// <summary>
        /// Copied into a double before the range tests: a reading of 8192 gives a trim target of
        /// -0.5, and 16383 gives -1.
        /// </summary>
        private static short trimResult = 0;

        private static int rudderOffset = 0x2EC0;
        private static Double rudderResult = 0;

        private static int aileronOffset = 0x2EB0;
        private static Double aileronResult = 0;


        private static Double posicioFlap = 0;
        private static Double posicioTrim = 0;
        private static Double posicioRudder = 0;
        private static Double posicioAileron = 0;

        private static float posicioObjectiuTrim = 0;
        public static float posicioActualTrim = 0;
        private static float difTrim = 0;

        private static float posicioObjectiuFlaps = 0;
        public static float posicioActualFlaps = 0;
        private static float difFlaps = 0;

        private static float posicioObjectiuRudder = 0;
        public static float posicioActualRudder = 0;
        private static float difRudder = 0;

        private static float posicioObjectiuAileron = 0;
        public static float posicioActualAileron = 0;
        private static float difAileron = 0;

        public static int flapNotches = 1;

        /// <summary>
        /// Reads all five values but computes nothing; the positions only change when update runs.
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(rudderOffset, ref rudderResult);
            PeltaFen.Read(aileronOffset, ref aileronResult);
            PeltaFen.Read(flapOffset, ref flapResult);
            PeltaFen.Read(flapNotchesOffset, ref flapNotchesResult);
            PeltaFen.Read(trimOffset, ref trimResult);

            return;
        }

        public static bool loaded = false;
        /// <summary>
        /// Converts and eases on every call without checking updated, so calling it faster than
        /// reads keeps easing toward the same targets.
        /// </summary>
        public static void update()
        {
            loaded = true;

            updatePositions();
            return;
        }
        public static void updatePositions()
        {
            // A notch count of zero or less is shown as 1.
            flapNotches = (flapNotchesResult <= 0) ? 1 : flapNotchesResult;
            posicioTrim = trimResult;
            // Rudder and aileron are divided by 0.17453, so 0.17453 gives 1.
            posicioRudder = rudderResult / 0.17453;
            posicioAileron = aileronResult / 0.17453;

            if (ct == CockpitType.Cessna182)
            {
                // Flaps run 0..1 from a 0..16383 reading.
                posicioFlap = (double)flapResult / 16383;
                // Above half travel the value becomes 0.5 plus half of itself, and below it is
                // scaled by 1.32: 0.4 gives 0.528 and 0.6 gives 0.8, and the curve jumps from
                // about 0.66 to 0.75 at 0.5001.
                if (posicioFlap >= 0.5001f) posicioFlap = 0.5 + (posicioFlap * 0.5);
                else posicioFlap *= 1.32;
            }
            else
            {
                posicioFlap = (double)flapResult / 16383;
            }

            // The 16-bit trim wraps: 0xC001 and above are negative, up to 0x3FFF positive, and the
            // result is inverted; anything between becomes -1.
            if (posicioTrim >= 0xC001) posicioTrim = -1 * ((posicioTrim - 0x10000) / 16383);
            else if (posicioTrim <= 0x3fff) posicioTrim = -1 * (posicioTrim / 16383);
            else posicioTrim = -1;

            posicioObjectiuTrim = (float)posicioTrim;
            posicioObjectiuFlaps = (float)posicioFlap;
            posicioObjectiuRudder = (float)posicioRudder;
            posicioObjectiuAileron = (float)posicioAileron;
            easing();

            return;
        }
        private static void easing()
        {
            // Trim, rudder and aileron each close an eighth of the gap per call: from 0 toward -1
            // the trim reads -0.125, then about -0.234.
            difTrim = (posicioObjectiuTrim - posicioActualTrim);
            posicioActualTrim += difTrim / 8.0f;

            // Inside 0.01 the flaps close a thirty-second of the gap instead, so a 0.009 gap
            // shrinks by about 0.00028 on that call.
            difFlaps = (posicioObjectiuFlaps - posicioActualFlaps);
            // Flaps creep by 0.001 per call when the gap is 0.01 or more, so a full 0..1 travel
            // takes about 1000 calls.
            if(Math.Abs(difFlaps) < 0.01f) posicioActualFlaps += difFlaps / 32.0f;
            else posicioActualFlaps += (difFlaps > 0)? 0.001f : -0.001f;


            difRudder = (posicioObjectiuRudder - posicioActualRudder);
            posicioActualRudder += difRudder / 8.0f;

            difAileron = (posicioObjectiuAileron - posicioActualAileron);
            posicioActualAileron += difAileron / 8.0f;
        }

        /// <summary>
        /// Instance method that only reads static fields; the flap and rudder values are joined
        /// without separators.
        /// </summary>
        public string test()
        {
            return "FLAPS_TRIM_2: " + posicioTrim.ToString() + " - " + posicioActualTrim.ToString() + " - " + posicioFlap.ToString() + posicioActualFlaps.ToString() + posicioRudder.ToString() + " - " + posicioActualRudder.ToString() + Environment.NewLine;
        }
    }
}
