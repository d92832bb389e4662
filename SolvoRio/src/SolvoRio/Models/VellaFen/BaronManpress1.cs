/*
 * Two needle gauges, each reading raw values through PeltaFen.Read in updateValues and turning
 * them into an eased needle angle. update sets loaded and runs updatePositions on every call,
 * without checking updated. So repeated calls keep easing toward the last read target even without
 * a new read. The first class converts one short reading into a clamped needle angle; CHT derives
 * its needle from a reading and a switch value. All state is static.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class BaronManpress1
    {
        #region Offsets i Resultats

        public static bool updated = false;
        
        private static int ManpressOffset = 0x8c0;
		private static short ManpressResult = 0;

		/// <summary>
		/// Only reads the raw value; the target is recomputed on the next update.
		/// </summary>
		public static void updateValues()
        {
            PeltaFen.Read(ManpressOffset, ref ManpressResult);
        }

        #endregion

        #region Propietats de lògica     

        /// <summary>
        /// Target and eased needle angle. The target is never below 0, and the eased value follows
        /// it through easing.
        /// </summary>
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

            // The short cast truncates (result / 1024 − 10) toward zero before the × 9.6. For
            // example, 15360 gives 5 → 48, and 12000 gives 1.71875 → 1 → 9.6. Readings at or under
            // 10240 give 0 or less and end at 0 after the clamp.
            AgullaAngleObjectiu = (short)((ManpressResult / 1024f) - 10f) * 9.6; //KPA
            if (AgullaAngleObjectiu < 0) { AgullaAngleObjectiu = 0; }

            #endregion

            easing();
        }

        private static void easing()
        {
            #region Posició agulla
            diff = AgullaAngleObjectiu - AgullaAngleActual;
            // Within 15 of the target, the needle closes 1/32 of the gap per call; farther away,
            // it moves a fixed 0.5. From 0 toward 48, it takes 67 steps of 0.5 to reach 33.5, then
            // moves 14.5 / 32 ≈ 0.45 on the next call.
            if (Math.Abs(diff) < 15) AgullaAngleActual = AgullaAngleActual + (diff / 32);
            else AgullaAngleActual = AgullaAngleActual + (diff>0?0.5f:-0.5f);
            #endregion
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public string test()
        {
            string Text = "";
            return Text;
        }
    }
    /// <summary>
    /// Reads one value and a switch value, and eases a needle clamped to 0..80. The needle drops to
    /// 0 whenever the switch value is 0.
    /// </summary>
    public class CHT
    {
        #region Offsets i Resultats
        public static bool updated = false;

        private static int chtOffset = 0x8E8;
        private static double chtResult = 0;
        private static int battOffset = 0x281C;
        private static int battResult = 0;

        public static void updateValues()
        {
            PeltaFen.Read(chtOffset, ref chtResult);
            PeltaFen.Read(battOffset, ref battResult);
        }
        #endregion

        #region Propietats de lògica
        private static double chtAgulla = 0;
        private static bool batt = true;
        public static float angleObjectiuCht = 0;
        public static float angleActualCht = 0;
        public static float difCht = 0;
        #endregion

        public static bool loaded = false;

        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            #region CHT
            // Convert.ToBoolean on an int is true for any nonzero value, so only 0 zeroes the
            // needle.
            batt = Convert.ToBoolean(battResult);
            if (batt)
            {
                // Offsets by 250 and divides by 3.2, then clamps to 0..80. For example, 410 gives
                // 50, 250 or less gives 0, and 506 or more gives 80.
                chtAgulla = (chtResult - 250) / 3.2;
                if (chtAgulla < 0) { chtAgulla = 0; }
                else if (chtAgulla > 80) { chtAgulla = 80; }
            }
            else if (!batt) { chtAgulla = 0; }
            #endregion

            //Guardar posició objectiu
            angleObjectiuCht = (float)chtAgulla;

            easing();
        }

        private static void easing()
        {
            #region CHT
            difCht = angleObjectiuCht - angleActualCht;
            // Closes 1/8 of the gap per call.
            angleActualCht = angleActualCht + (difCht / 8);
            #endregion
        }

        /// <summary>
        /// Returns the computed target and the eased angle on one line, ending in a newline.
        /// </summary>
        public string test()
        {
            string Text = "CHT: " + chtAgulla + " - " + angleActualCht;
            Text = Text + System.Environment.NewLine;
            return Text;
        }
    }
}
