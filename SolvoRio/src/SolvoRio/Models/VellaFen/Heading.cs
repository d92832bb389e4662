/*
 * Turns the compass heading and the heading-bug reading into two dial angles in 0..360 that are
 * eased toward their targets. updateValues reads both raw values through PeltaFen. update sets
 * loaded and calls updatePositions, which derives the card angle from the heading, adds the bug
 * offset on top of it, and then runs one easing step. Easing takes the short way across the 360/0
 * seam and keeps the eased value in private copies that are wrapped before being published.
 */
using System;
using SolvoRio.Models.General;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Compass card and heading indicator bug, both as angles 0..360 that turn opposite to heading.
    /// </summary>
    public class Heading
    {
        public static bool updated = false;
        
        private static int headingBrujolaOffset = 0x2b00;
        private static Double headingBrujolaResult = 0;

        private static int headingIndicatorOffset = 0x07CC;
        /// <summary>
        /// Read unsigned, so 0..65535 times 0.0055 spans about 0..360.4 degrees; 16384 adds about
        /// 90.1 to the card angle.
        /// </summary>
        private static ushort headingIndicatorResult = 0;
        

        private static Double headingBrujola = 0;
        private static Int16 headingIndicator = 0;


        private static float angleObjectiuHeadingBrujola = 0;
        public static float angleActualHeadingBrujola = 0;
        private static float difHeadingBrujola = 0;
        private static float angleActualHeadingBrujola_temp = 0;

        private static float angleObjectiuHeadingIndicator = 0;
        public static float angleActualHeadingIndicator = 0;
        private static float difHeadingIndicator = 0;
        private static float angleActualHeadingIndicator_temp = 0;
        

        /// <summary>
        /// Only stores the raw values; nothing moves until update runs.
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(headingBrujolaOffset, ref headingBrujolaResult);
            PeltaFen.Read(headingIndicatorOffset, ref headingIndicatorResult);

            return;
        }


        public static bool loaded = false;
        /// <summary>
        /// Converts and eases on every call, without a check on updated.
        /// </summary>
        public static void update()
        {
            loaded = true;

            updatePositions();
            return;
        }
        public static void updatePositions()
        {
            // Heading 90 gives a card angle of 270.
            angleObjectiuHeadingBrujola = (float)(360 - headingBrujolaResult);
            // The bug is offset from the card by 0.0055 per raw unit and wrapped back into 0..360.
            angleObjectiuHeadingIndicator = angleObjectiuHeadingBrujola + (float)(headingIndicatorResult * 0.0055);
            // Card 300 plus a bug offset of 90.1 gives 390.1, which wraps to 30.1; only one 360 is
            // taken off.
            if (angleObjectiuHeadingIndicator > 360) angleObjectiuHeadingIndicator -= 360;
            else if (angleObjectiuHeadingIndicator < 0) angleObjectiuHeadingIndicator = 360 + angleObjectiuHeadingIndicator;

            easing();
        }
        private static void easing()
        {
            // A move from above 320 to below 20 goes forward through 360, and the reverse goes
            // back through 0, so the needle never sweeps the long way.
            if (angleActualHeadingBrujola > 320 & angleActualHeadingBrujola <= 360 & (angleObjectiuHeadingBrujola >= 0 & angleObjectiuHeadingBrujola < 20))
                difHeadingBrujola = 360 - angleActualHeadingBrujola + angleObjectiuHeadingBrujola;
            else if (angleActualHeadingBrujola < 80 & angleActualHeadingBrujola >= 0 & (angleObjectiuHeadingBrujola <= 360 & angleObjectiuHeadingBrujola > 320))
                difHeadingBrujola = 0 - angleActualHeadingBrujola - (360 - angleObjectiuHeadingBrujola);
            else difHeadingBrujola = angleObjectiuHeadingBrujola - angleActualHeadingBrujola;
            // Eases a separate copy and wraps it before publishing, so the public angle stays
            // within 0..360.
            angleActualHeadingBrujola_temp += difHeadingBrujola / 8.0f;
            // From 350 toward 10 the gap is taken as +20, so the copy reaches 352.5; from 10
            // toward 350 it is -20 and reaches 7.5.
            if (angleActualHeadingBrujola_temp > 360) angleActualHeadingBrujola_temp -= 360;
            else if (angleActualHeadingBrujola_temp < 0) angleActualHeadingBrujola_temp = 360 + angleActualHeadingBrujola_temp;
            // The branch tests read the public field while the step adds to the private copy; both
            // hold the same value after each call.
            angleActualHeadingBrujola = angleActualHeadingBrujola_temp;



            // The backward case fires for a current angle below 80, not only below 20: from 60
            // toward 340 the gap is -80, so the bug reaches 50.
            if (angleActualHeadingIndicator > 320 & angleActualHeadingIndicator <= 360 & (angleObjectiuHeadingIndicator >= 0 & angleObjectiuHeadingIndicator < 20))
                difHeadingIndicator = 360 - angleActualHeadingIndicator + angleObjectiuHeadingIndicator;
            else if (angleActualHeadingIndicator < 80 & angleActualHeadingIndicator >= 0 & (angleObjectiuHeadingIndicator <= 360 & angleObjectiuHeadingIndicator > 320))
                difHeadingIndicator = 0 - angleActualHeadingIndicator - (360 - angleObjectiuHeadingIndicator);
            else
                difHeadingIndicator = angleObjectiuHeadingIndicator - angleActualHeadingIndicator;
            angleActualHeadingIndicator_temp += difHeadingIndicator / 8.0f;
            if (angleActualHeadingIndicator_temp > 360) angleActualHeadingIndicator_temp -= 360;
            else if (angleActualHeadingIndicator_temp < 0) angleActualHeadingIndicator_temp = 360 + angleActualHeadingIndicator_temp;
            // Published after the wrap, the same way as the card angle.
            angleActualHeadingIndicator = angleActualHeadingIndicator_temp;
        }
        
        public string test()
        {
            return "Heading: " + headingBrujola.ToString() + " - " + angleActualHeadingBrujola.ToString() + "-" + headingIndicator.ToString() + " - " + angleActualHeadingIndicator.ToString() + Environment.NewLine;
        }
    }
}
