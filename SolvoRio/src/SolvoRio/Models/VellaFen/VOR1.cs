/*
 * Drives a VOR 1 course indicator. It reads six raw values through PeltaFen.Read at fixed offsets
 * into static result fields, then turns them into target angles for the course needle, the
 * glideslope needle and the OBS card, plus two flag states. Finally it eases the public displayed
 * angles toward those targets. updateValues supplies the raw data; update or updatePositions
 * converts it and eases one step. All state is static and shared by every caller.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class VOR1
    {
        public static bool updated = false;

        private static int vor1AvionicsOffset = 11904;
        private static int vor1AvionicsResult = 0;
        private static int vor1CourseOffset = 10924;
        private static float vor1CourseResult = 0;
        private static int vor1FtOffset = 3147;
        private static byte vor1FtResult = 0;
        private static int vor1GdiOffset = 10928;
        private static float vor1GdiResult = 0;
        private static int vor1ObsOffset = 3150;
        private static short vor1ObsResult = 0;
        private static int vor1BattOffset = 10268;
        private static int vor1BattResult = 0;

        private static double courseAgulla = 0;
        private static double gdiAgulla = 0;
        private static double avionics = 0;
        private static double ft = 0;
        private static double obsAgulla = 0;
        private static double Batteria = 0;

        private static float angleObjectiuVor1Course = 0;
        public static float angleActualVor1Course = 0;
        private static float difVor1Course = 0;

        private static float angleObjectiuVor1Gdi = 0;
        public static float angleActualVor1Gdi = 0;
        private static float difVor1Gdi = 0;

        private static float angleObjectiuVor1Obs = 0;
        public static float angleActualVor1Obs = 0;
        private static float difVor1Obs = 0;

        private static float angleActualVor1Obs_Temp = 0;

        public enum fromToEstatsVor1 : int
        {
            amunt,
            bandera,
            avall
        }

        //per defecte
        public static bool banderaGdiVor1 = true;
        //banderes per vor1
        public static fromToEstatsVor1 fromToVor1 = fromToEstatsVor1.bandera;

        public static bool loaded = false;

        /// <summary>
        /// Passes each offset and its matching typed result field by ref. Nothing is converted
        /// here, so positions change only when updatePositions runs afterwards.
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(vor1AvionicsOffset, ref vor1AvionicsResult);
            PeltaFen.Read(vor1CourseOffset, ref vor1CourseResult);
            PeltaFen.Read(vor1FtOffset, ref vor1FtResult);
            PeltaFen.Read(vor1GdiOffset, ref vor1GdiResult);
            PeltaFen.Read(vor1ObsOffset, ref vor1ObsResult);
            PeltaFen.Read(vor1BattOffset, ref vor1BattResult);
        }


        /// <summary>
        /// Marks the instrument as loaded, then computes and eases one step. Each call moves the
        /// displayed needles only part of the way toward their targets.
        /// </summary>
        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        /// <summary>
        /// Copies the raw results into doubles before working on them. The result fields therefore
        /// stay unchanged across calls.
        /// </summary>
        public static void updatePositions()
        {

            courseAgulla = vor1CourseResult;
            gdiAgulla = vor1GdiResult;
            avionics = vor1AvionicsResult;
            ft = vor1FtResult;
            // The OBS card is drawn reversed, so the reading is subtracted from 360.
            obsAgulla = (360 - vor1ObsResult);
            Batteria = vor1BattResult;


            // Without battery or avionics the flags show and both needles center at 0.
            if (Batteria == 0 || avionics == 0)
            {
                fromToVor1 = fromToEstatsVor1.bandera;
                banderaGdiVor1 = true;
                courseAgulla = 0;
                gdiAgulla = 0;
            }
            else if (Batteria == 1 & avionics == 1)
            {
                // A course reading of exactly 0 is treated as no signal and raises the flag; ft 1
                // and 2 select amunt and avall.
                if (courseAgulla == 0)
                {
                    fromToVor1 = fromToEstatsVor1.bandera;
                }
                else if (ft == 1 & courseAgulla != 0)
                {
                    fromToVor1 = fromToEstatsVor1.amunt;
                }
                else if (ft == 2 & courseAgulla != 0)
                {
                    fromToVor1 = fromToEstatsVor1.avall;
                }


                // A glideslope reading of exactly 0 raises the glideslope flag; any other value
                // clears it.
                if (gdiAgulla == 0)
                {
                    banderaGdiVor1 = true;
                }
                else
                {
                    banderaGdiVor1 = false;
                }
                    // Course is inverted and scaled; 29 gives -10 degrees, glideslope 84.6 gives
                    // 10.
                    courseAgulla = (courseAgulla / 2.9) * -1;
                    gdiAgulla = (gdiAgulla / 8.46);
            
            }


            // Stores the targets as floats, which is the type of the eased angles.
            angleObjectiuVor1Course = Convert.ToSingle(courseAgulla);
            angleObjectiuVor1Gdi = Convert.ToSingle(gdiAgulla);
            angleObjectiuVor1Obs = Convert.ToSingle(obsAgulla);
            easing();
        }

        /// <summary>
        /// Moves each deviation needle an eighth of its remaining gap per call. For example, with a
        /// target of 8 and a start of 0, the needle reads 1, then 1.875, and so on.
        /// </summary>
        private static void easing()
        {
            //easing del VOR 1
            difVor1Course = angleObjectiuVor1Course - angleActualVor1Course;
            angleActualVor1Course += difVor1Course / 8;

            difVor1Gdi = angleObjectiuVor1Gdi - angleActualVor1Gdi;
            angleActualVor1Gdi += difVor1Gdi / 8;

            //easing/rotacio de la OBS VOR 1
            if (angleActualVor1Obs > 320 & angleActualVor1Obs <= 360 & (angleObjectiuVor1Obs >= 0 & angleObjectiuVor1Obs < 20))
            {
                difVor1Obs = 360 - angleActualVor1Obs + angleObjectiuVor1Obs;
            }
            else if (angleActualVor1Obs < 80 & angleActualVor1Obs >= 0 & (angleObjectiuVor1Obs <= 360 & angleObjectiuVor1Obs > 320))
            {
                // Same short-way wrap as the RMI needles, crossing north in either direction.
                difVor1Obs = 0 - angleActualVor1Obs - (360 - angleObjectiuVor1Obs);
            }
            else
            {
                difVor1Obs = angleObjectiuVor1Obs - angleActualVor1Obs;
            }

            // OBS eases at a quarter of the gap, twice the rate of the deviation needles.
            angleActualVor1Obs_Temp += difVor1Obs / 4;

            // Keeps the angle in the range 0 to 360. A value of exactly 360 is left as it is.
            if (angleActualVor1Obs_Temp > 360)
            {
                angleActualVor1Obs_Temp -= 360;
            }
            else if (angleActualVor1Obs_Temp < 0)
            {
                angleActualVor1Obs_Temp = 360 + angleActualVor1Obs_Temp;
            }

            // The accumulator, not the public field, is what the next step builds on. Any value
            // written to angleActualVor1Obs from outside is overwritten on the next call.
            angleActualVor1Obs = angleActualVor1Obs_Temp;
        }

        /// <summary>
        /// Lists each target next to its eased value as text, which lets the easing progress be
        /// inspected.
        /// </summary>
        public string test()
        {
            return "VOR1: " + courseAgulla.ToString() + " - " + angleActualVor1Course.ToString() + " - " +
                gdiAgulla.ToString() + "-" + angleActualVor1Gdi.ToString() + " - " +
                obsAgulla.ToString() + "-" + angleActualVor1Obs.ToString() + Environment.NewLine;
        }

    }

}
