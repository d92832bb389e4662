/*
 * Turns one raw vertical-speed reading into three needle angles and eases each drawn needle toward
 * its target. The main needle follows a piecewise scale, and the two extra needles follow scales
 * that cap at 4000 and 6000. updateValues fills the raw field through PeltaFen.Read. update then
 * sets loaded and runs updatePositions, which computes every target and calls easing. All state is
 * static and shared, so targets and easing progress carry over between calls.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class VSI
    {
        #region VARIABLES
        public static bool updated = false;

        static Int32 vsiOffset = 0x2C8;
        /// <summary>
        /// Both vsiAgulla and vsiResult2 are derived from this one raw value, so no angle target
        /// changes until updateValues has read a new value.
        /// </summary>
        static Int32 vsiResult = 0;

        /*Max i Min*/
        static float vsiResult2 = 0;
        /// <summary>
        /// This holds the scaled reading only briefly, because the branches below overwrite it with
        /// the main needle's target. test() reports the overwritten value.
        /// </summary>
        public static double vsiAgulla = 0;
        /* 4000 i 6000 */
        static float angleObjectiuVsi  = 0, angleObjectiuVsi40 =0 , angleObjectiuVsi60 =0 ;
        /// <summary>
        /// These drawn angles change only inside easing, so a sudden jump in a target takes several
        /// calls to appear on screen.
        /// </summary>
        public static float angleActualVsi = 0, angleActualVsi40 = 0, angleActualVsi60 = 0; 
        static float difVsi = 0 ; 
        
        public static bool loaded = false;
        #endregion

        #region FUNCTIONS

        public static void updateValues()
        {    
            PeltaFen.Read(vsiOffset, ref vsiResult);
        }

        public static void update()
        {
            // As in VOR2, loaded is set before any target is computed, so loaded means that at
            // least one pass has run.
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            // The branch bounds overlap, so the first matching branch wins. A value of 5.05 takes
            // the first formula. Exactly 0, -5, -10, -15 and -20 match no branch and pass through
            // unchanged.
            vsiAgulla = vsiResult * 0.00769;
            // Worked number: a raw 256 gives 60 * 3.28084, about 196.85.
            vsiResult2 =(float) vsiResult * 60 * 3.28084f / 256;

            if (vsiAgulla >= 0)
            {
                if (vsiAgulla > 0 && vsiAgulla < 5.1)
                {
                    vsiAgulla = vsiAgulla / 0.14;
                                    
                }
                else if (vsiAgulla > 5 && vsiAgulla < 10.1)
                {
                    // Example: 7 gives 35 + 2 / 0.11, about 53.2.
                    vsiAgulla = 35 + ((vsiAgulla - 5) / 0.11);
                }
                else if (vsiAgulla > 10 && vsiAgulla < 15.1)
                {
                    // Example: 12 gives 79 + 2 / 0.1 = 99.
                    vsiAgulla = 79 + ((vsiAgulla - 10) / 0.1);
                }
                else if (vsiAgulla > 15 && vsiAgulla < 20.1)
                {
                    // Example: 17 gives 129 + 2 / 0.11, about 147.2.
                    vsiAgulla = 129 + ((vsiAgulla - 15) / 0.11);
                }
                else if (vsiAgulla > 20)
                {
                    // Any value above 20.1 pins the main needle at 174.
                    vsiAgulla = 174;
                }
            }
            else if (vsiAgulla < 0)
            {
                    // The negative side mirrors the positive formulas but uses divisors of 0.145
                    // and 0.115 instead of 0.14 and 0.11. As a result, +2.9 gives about 20.7,
                    // while -2.9 gives -20.
                    if (vsiAgulla < 0 && vsiAgulla > -5)
                    {
                        // This equals vsiAgulla / 0.145, so -2.9 gives -20.
                        vsiAgulla = -1 * (vsiAgulla / -0.145);
                                        
                    }
                    else if (vsiAgulla < -5 && vsiAgulla > -10)
                    {
                        // Example: -7 gives -(35 + 2 / 0.115), about -52.4.
                        vsiAgulla = -1 * (35 - ((vsiAgulla + 5) / 0.115));
                    }
                    else if (vsiAgulla < -10 && vsiAgulla > -15)
                    {
                        vsiAgulla = -1 * (79 - ((vsiAgulla + 10) / 0.1));
                    }
                    else if (vsiAgulla < -15 && vsiAgulla > -20)
                    {
                        vsiAgulla = -1 * (129 - ((vsiAgulla + 15) / 0.115));
                    }
                    else if (vsiAgulla < -20)
                    {
                        // Any value below -20 pins the main needle at -174.
                        vsiAgulla = -174;
                    }
            }
            angleObjectiuVsi = (float) vsiAgulla;

            /*Max i Min*/
             //escala 1
            if (vsiResult2 >= 0 && vsiResult2 <= 500)
            {
                // Both small needles share a slope of 0.07 up to 500, so 500 gives 35. The next
                // band adds 0.088 per unit and reaches 79 at 1000.
                angleObjectiuVsi40 = vsiResult2 * 0.07f;
                angleObjectiuVsi60 = vsiResult2 * 0.07f;
            }
            else if (vsiResult2 > 500 && vsiResult2 <= 1000)
            {
                angleObjectiuVsi40 = 35 + ((vsiResult2 - 500) * 0.088f);
                angleObjectiuVsi60 = 35 + ((vsiResult2 - 500) * 0.088f);
            }
            //escala 2
            if (vsiResult2 > 1000 && vsiResult2 <= 4000)
            {
                // Both scales meet at 79 for 1000. At 2000 the 40 scale gives 110 and the 60 scale
                // gives 97.6. At their own limits (4000 and 6000) each reaches about 172.
                angleObjectiuVsi40 = 79 +  ((vsiResult2 - 1000) * 0.031f);
            }
            if (vsiResult2 > 1000 && vsiResult2 <= 6000)
            {
                angleObjectiuVsi60 = 79 + ((vsiResult2 - 1000) * 0.0186f);
            }
            // These caps come after the range checks, so above the limit they override everything
            // before them.
            if(vsiResult2 >4000){
                angleObjectiuVsi40 = 174;
            }
            if(vsiResult2 >6000){
                angleObjectiuVsi60 = 174;
            }

            if (vsiResult2 < 0 && vsiResult2 >= -500)
            {
                // This mirrors the positive bands, so -500 gives -35 and -1000 gives -79.
                angleObjectiuVsi40 = vsiResult2 * 0.07f;
                angleObjectiuVsi60 = vsiResult2 * 0.07f;
            }
            else if (vsiResult2 < -500 && vsiResult2 >= -1000)
            {
                angleObjectiuVsi40 = -35 + ((vsiResult2 + 500) * 0.088f);
                angleObjectiuVsi60 = -35 + ((vsiResult2 + 500) * 0.088f);
            }
            //escala 2
            if (vsiResult2 < -1000 && vsiResult2 >= -4000)
            {
                // Example: -2000 gives -79 - 31 = -110 on the 4000 scale. The 6000 scale gives
                // about -97.6 for the same value.
                angleObjectiuVsi40 = -79 + ((vsiResult2 +1000) * 0.031f);
            }
            if (vsiResult2 < -1000 && vsiResult2 >= -6000)
            {
                angleObjectiuVsi60 = -79 + ((vsiResult2 + 1000) * 0.0186f);
            }
            // These are separate ifs rather than else branches, so below -4000 or -6000 the cap
            // overrides whatever the range checks set.
            if (vsiResult2 < -4000)
            {
                angleObjectiuVsi40 = -174;
            }
            if (vsiResult2 < -6000)
            {
                angleObjectiuVsi60 = -174;
            }
            
           
            // The targets are final at this point, so easing always chases the values computed in
            // this pass.
            easing();
        }

        #region EASING
        private static void easing()
        {
            // The difVsi scratch value is reused for all three needles. Each one eases one eighth
            // of its own gap per call.
            difVsi = angleObjectiuVsi - angleActualVsi;
            angleActualVsi += difVsi / 8;

            difVsi = angleObjectiuVsi40 - angleActualVsi40;
            angleActualVsi40 += difVsi / 8;

            difVsi = angleObjectiuVsi60 - angleActualVsi60;
            angleActualVsi60 += difVsi / 8;
        }
        #endregion

        /*DEBUG*/
        public  string test()
        {
            // This is an instance method that reads only static fields. It reports the main needle
            // and leaves out the two extra needles.
            return "VSI: " + vsiAgulla.ToString() + " - " + angleActualVsi.ToString() + Environment.NewLine;
        }

        #endregion
    }
}
