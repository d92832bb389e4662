/*
 * Two more gauge classes with the same flow as the others. updateValues reads raw values through
 * PeltaFen.Read, and update sets loaded and runs updatePositions on every call. updatePositions
 * turns the readings into targets and eases the public angles toward them. The first class repeats
 * the short-reading needle conversion with its own offset and state; AltLoad scales two readings
 * into left and right needle angles. All fields are static.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class BaronManpress2
    {
        #region Offsets i Resultats

        public static bool updated = false;
        
        private static int ManpressOffset = 0x958;
		private static short ManpressResult = 0;

		/// <summary>
		/// Only stores the raw reading; nothing is derived until update runs.
		/// </summary>
		public static void updateValues()
        {
            PeltaFen.Read(ManpressOffset, ref ManpressResult);
        }

        #endregion

        #region Propietats de lògica     

        public static double AgullaAngleObjectiu = 0;
        public static double AgullaAngleActual = 0;
        private static double diff = 0;

        #endregion   

        public static bool loaded = false;

        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            #region Càlculs

            // The truncating short cast happens before the × 9.6. For example, 13312 gives 13 − 10
            // = 3 → 28.8, and readings at or under 10240 are clamped to 0.
            AgullaAngleObjectiu = (short)((ManpressResult / 1024f) - 10f) * 9.6; //KPA
            if (AgullaAngleObjectiu < 0) { AgullaAngleObjectiu = 0; }

            #endregion

            easing();
        }

        private static void easing()
        {
            #region Posició agulla
            diff = AgullaAngleObjectiu - AgullaAngleActual;
            // Moves a fixed 0.5 per call while the gap is 15 or more, then 1/32 of the gap. Large
            // changes therefore move at a steady rate and small ones settle gradually.
            if (Math.Abs(diff) < 15) AgullaAngleActual = AgullaAngleActual + (diff / 32);
            else AgullaAngleActual = AgullaAngleActual + (diff>0?0.5f:-0.5f);
            #endregion
        }

        /// <summary>
        /// Returns an empty string.
        /// </summary>
        public string test()
        {
            string Text = "";
            return Text;
        }
    }




    /// <summary>
    /// Two needles, left and right, each eased toward 1.3 times its raw reading.
    /// </summary>
    public class AltLoad
    {
        #region Offsets i Resultats
        public static bool updated = false;

        private static int AltLOffset = 0x2888;
        private static double AltLResult = 0;

        private static int AltROffset = 0x2898;
        private static double AltRResult = 0;

        public static void updateValues()
        {
            PeltaFen.Read(AltLOffset, ref AltLResult);
            PeltaFen.Read(AltROffset, ref AltRResult);
        }
        #endregion

        #region Propietats de lògica
        private static float angleObjectiuAltL = 0;
        public static float angleActualAltL = 0;
        private static float angleObjectiuAltR = 0;
        public static float angleActualAltR = 0;
        /// <summary>
        /// A single gap field shared by both needles. easing overwrites it just before each use, so
        /// no value carries from one needle to the other.
        /// </summary>
        private static float dif = 0;
        #endregion

        public static bool loaded = false;

        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        /// <summary>
        /// Each target is the reading times 1.3 with no clamping, so 50 gives 65 and negative
        /// readings give negative angles.
        /// </summary>
        public static void updatePositions()
        {
            //Guardar posició objectiu
            angleObjectiuAltL = (float)(AltLResult * 1.3);
            angleObjectiuAltR = (float)(AltRResult * 1.3);

            easing();
        }

        private static void easing()
        {
            #region AltL
            // Each side closes 1/8 of its gap per call.
            dif = angleObjectiuAltL - angleActualAltL;
            angleActualAltL = angleActualAltL + (dif / 8);
            #endregion

            #region AltR
            dif = angleObjectiuAltR - angleActualAltR;
            angleActualAltR = angleActualAltR + (dif / 8);
            #endregion
        }

        public string test()
        {
            string Text = "";
            return Text;
        }
    }
}
