/*
 * Turns five raw values, read through PeltaFen at fixed offsets, into eased needle angles and a
 * three-state indicator. updateValues fills the result fields, so it must run before update for
 * the angles to reflect new readings. update then sets loaded and calls updatePositions.
 * updatePositions converts the readings into target angles and calls easing. easing moves the
 * displayed angles part of the way toward those targets on each call, and takes the OBS dial the
 * short way across 0/360. All state is static and shared.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class VOR2
    {
        #region VARIABLES
        public static bool updated = false;

        /// <summary>
        /// Each offset is passed with its paired result field to PeltaFen.Read in updateValues.
        /// </summary>
        static Int32 vor2AvionicsOffset = 0x2E80;
        static Int32 vor2AvionicsResult = 0;

        static Int32 vor2CourseOffset = 0x2AB4;
        static float vor2CourseResult = 0;

        static Int32 vor2FtOffset = 0xC5B;
        static byte vor2FtResult = 0;

        static Int32 vor2ObsOffset = 0xC5E;
        static short vor2ObsResult = 0;

        static Int32 vor2BattOffset = 0x281C;
        static Int32 vor2BattResult = 0;

        static double courseAgulla = 0;
        static double avionics = 0;
        static double ft = 0;
        static double obsAgulla = 0;
        static double Batteria = 0; 
        #endregion

        #region ANGLE CONTROL
        /// <summary>
        /// Objectiu angles are targets set in updatePositions; Actual angles trail them through
        /// easing, and dif fields hold the last gap.
        /// </summary>
        public static float angleObjectiuVor2Course = 0; 
        public static float angleActualVor2Course = 0;
        public static float difVor2Course = 0;
        
        public static float angleObjectiuVor2Obs = 0;
        public static float angleActualVor2Obs = 0;
        public static float difVor2Obs = 0;
        /// <summary>
        /// Keeps the OBS value while it is wrapped into 0..360, before it is copied to
        /// angleActualVor2Obs.
        /// </summary>
        static float angleActualVor2Obs_Temp = 0;

        #endregion
        public static fromToEstatsVor2 fromToVor2 = fromToEstatsVor2.bandera;
        public enum fromToEstatsVor2 { amunt, bandera, avall };

        public static bool loaded = false;

        #region FUNCTIONS

        public static void updateValues()
        {
            PeltaFen.Read(vor2AvionicsOffset, ref vor2AvionicsResult);
            PeltaFen.Read(vor2CourseOffset, ref vor2CourseResult);
            PeltaFen.Read(vor2FtOffset, ref vor2FtResult);
            PeltaFen.Read(vor2ObsOffset, ref vor2ObsResult);
            PeltaFen.Read(vor2BattOffset, ref vor2BattResult);
        }

        public static void update()
        {
            loaded = true; 
            updatePositions();
        }

        public static void updatePositions()
        {
            courseAgulla = vor2CourseResult ;
            avionics = vor2AvionicsResult ;
            ft = vor2FtResult ;
            // Inverts the reading, so 90 gives 270 and 0 gives 360.
            obsAgulla = 360 - ((double)vor2ObsResult);
            Batteria =  vor2BattResult;
            /////CONTROL DE RESULTAT

            /*Escala lateral*/
            if (Batteria == 0 || avionics == 0)
            {
                // A battery or avionics value of 0 shows the flag and centres the needle.
                fromToVor2 = fromToEstatsVor2.bandera;
                courseAgulla = 0;
            }
            else if (Batteria == 1 && avionics == 1)
            {
                //DESVIACIO LATERAL  
                if (courseAgulla == 0)
                {
                    // With both at exactly 1, any other ft leaves fromToVor2 as it was, and other
                    // battery or avionics values skip the scaling.
                    fromToVor2 = fromToEstatsVor2.bandera;                   
                }
                else if (ft == 1 && courseAgulla != 0)
                {
                    fromToVor2 = fromToEstatsVor2.amunt;                                     
                }
                else if (ft == 2 && courseAgulla != 0)
                {
                    fromToVor2 = fromToEstatsVor2.avall;                   
                }
                // A reading of 127 gives a deflection of about -30.0.
                courseAgulla = courseAgulla / -4.23;
            }

            angleObjectiuVor2Course = (float)courseAgulla ;
            angleObjectiuVor2Obs = (float)obsAgulla;
            easing();
        }

        #region EASING
        private static void easing()
        {
            //COURSE
            difVor2Course = angleObjectiuVor2Course - angleActualVor2Course;
            // Each call closes one eighth of the gap, so from 0 toward -30 the first step is
            // -3.75.
            angleActualVor2Course += difVor2Course / 8;

            //OBS
            if (angleActualVor2Obs > 320 && angleActualVor2Obs <= 360 && angleObjectiuVor2Obs >= 0 && angleObjectiuVor2Obs < 20)
            {
                
                // Crossing upward past 360, actual 350 and target 10 give +20 rather than -340.
                difVor2Obs = (360 - angleActualVor2Obs) + angleObjectiuVor2Obs;
            }
            else if (angleActualVor2Obs < 80 && angleActualVor2Obs >= 0 && angleObjectiuVor2Obs <= 360 && angleObjectiuVor2Obs > 320)
            {
                
                // Crossing downward, actual 10 and target 350 give -10 - 10 = -20.
                difVor2Obs = 0 - angleActualVor2Obs - (360 - angleObjectiuVor2Obs);
            }
            else
            {
                difVor2Obs = angleObjectiuVor2Obs - angleActualVor2Obs;
            }

            // A quarter step, wrapped, so 358 plus 20/4 gives 363, which becomes 3.
            angleActualVor2Obs_Temp += difVor2Obs / 4;
            if (angleActualVor2Obs_Temp > 360)
            {
                angleActualVor2Obs_Temp -= 360;
            }
            else if (angleActualVor2Obs_Temp < 0)
            {
                angleActualVor2Obs_Temp = 360 + angleActualVor2Obs_Temp;
            }
            angleActualVor2Obs = angleActualVor2Obs_Temp;         
        } 
        #endregion

        /*DEBUG*/  
        public  string test()
        {
            return "VOR2: " + courseAgulla.ToString() + " - " + angleActualVor2Course.ToString() + " - " + obsAgulla.ToString() + "-" + angleActualVor2Obs.ToString() + Environment.NewLine;
        } 
        #endregion
    }
}
