/*
 * Reads one heading value through PeltaFen.Read, divides it by 360 to get a fraction of a turn,
 * and eases the public angleActualCompass toward it. update sets loaded and runs updatePositions
 * on every call, so repeated calls keep easing toward the last read target. The easing accounts
 * for wrap-around between 1 and 0. All state is static.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class Compass
    {
        #region Offsets i Resultats

        public static bool updated = false;
        
        private static int compassOffset = 0x2cc;
		private static double compassResult = 0;

		/// <summary>
		/// Only reads; the target is recomputed on the next update.
		/// </summary>
		public static void updateValues()
        {
            PeltaFen.Read(compassOffset, ref compassResult);
        }

        #endregion

        #region Propietats de lògica

        private static double compass = 0;
        #endregion   

        #region Propietats per fer el dibuix

        private static float angleObjectiuCompass = 0;
        public static float angleActualCompass = 0;
        private static float difCompass = 0;
        public static float angleActualCompass_Temp = 0;

        #endregion

        public static bool loaded = false;

        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            #region ASI
            // Dividing by 360 turns degrees into a fraction of a turn: 90 gives 0.25 and 270 gives
            // 0.75. The value is not clamped.
            compass = compassResult;
            compass = compass / 360;
            #endregion

            //Guardar posició objectiu
            angleObjectiuCompass = (float)compass;

            easing();
        }

        private static void easing()
        {
            #region ASI
            // Wrap-aware easing over 0..1: from 0.95 to 0.05 the step is +0.1, not -0.9, and any gap
            // over half a turn goes the short way round. It moves 1/8 of the gap per call, then the
            // result is wrapped back into 0..1.
            if (angleActualCompass > 0.9 & angleActualCompass <= 1 & (angleObjectiuCompass >= 0 & angleObjectiuCompass < 0.1)) { difCompass = 1 - angleActualCompass + angleObjectiuCompass; }
            else if (angleActualCompass < 0.1 & angleActualCompass >= 0 & (angleObjectiuCompass <= 1 & angleObjectiuCompass > 0.9)) { difCompass = 0 - angleActualCompass - (1 - angleObjectiuCompass); }
            else { difCompass = angleObjectiuCompass - angleActualCompass; }
            if (difCompass > 0.5) { difCompass = difCompass - 1; }
            else if (difCompass < -0.5) { difCompass = difCompass + 1; }
            // Moving from 0.95 toward 0.05, the gap is 0.1, so one call adds 0.0125 and gives
            // 0.9625. From 0.995, the sum 1.0075 wraps to 0.0075.
            angleActualCompass_Temp = angleActualCompass_Temp + (difCompass / 8);
            if (angleActualCompass_Temp > 1) { angleActualCompass_Temp = angleActualCompass_Temp - 1; }
            else if (angleActualCompass_Temp < 0) { angleActualCompass_Temp = 1 + angleActualCompass_Temp; }
            angleActualCompass = angleActualCompass_Temp;
            #endregion
        }

        /// <summary>
        /// Returns the target fraction and the eased fraction on one line, ending in a newline.
        /// </summary>
        public string test()
        {
            string Text = "COMPASS: " + compass + " - " + angleActualCompass;
            Text = Text + System.Environment.NewLine;
            return Text;
        }
    }
}
