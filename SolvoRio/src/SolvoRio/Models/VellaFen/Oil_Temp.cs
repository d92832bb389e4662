/*
 * Turns raw oil temperature readings into needle angles for three gauge styles: one single gauge,
 * a left/right pair scaled by 0.583, and a left/right pair computed from two double readings.
 * updateValues fills the result fields and the battery flag, and update then calls
 * updatePositions, which sets target angles and calls easing. Each public angle moves one eighth
 * of the way to its target on every call, so the needles only settle after repeated cycles.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class Oil_Temp
    {
        #region variables

        #region Comunes

        public static bool updated = false;

        static int oilTempOffset = 0x08B8; //obtenim oil temperature value
        static int oilTempOffset2 = 0x0950; //obtenim oil temperature value
        static int oilTempGeneralOffset = 0x3B58; //OIL_TEMP offset to read oil temperatures

        static int oilTempGeneralOffset2 = 0x3A98; //OIL_TEMP offset to read oil temperatures

        static short oilTempResult = 0;
        static short oilTempResult2 = 0;

        static double oilTempGeneralResult = 0;
        static double oilTempGeneralResult2 = 0;

        static int battOffset = 0x281C;
        static int battResult = 0;

        static double oilTempAgulla = 0;
        static double oilTempAgullaBaronL = 0;
        static double oilTempAgullaBaronR = 0;
        static bool batt = true;

        #endregion

        #region Easing


        static float angleObjectiuOilTemp = 0;
        static float angleObjectiuOilTempBaronL = 0;
        static float angleObjectiuOilTempBaronR = 0;
        static float angleObjectiuOilTempA350L = 0;
        static float angleObjectiuOilTempA350R = 0;

        public static float angleActualOilTemp = 0;
        public static float angleActualOilTempBaronL = 0;
        public static float angleActualOilTempBaronR = 0;
        public static float angleActualOilTempA350L = 0;
        public static float angleActualOilTempA350R = 0;

        static float difOilTemp = 0;
        static float difOilTempBaronR = 0;
        static float difOilTempBaronL = 0;
        #endregion

        #region Variables Relatives al Oil

        #endregion

        #region Estats

        /// <summary>
        /// Variable creada per a fer el bloqueig del programa final i no actualitzar si no es carrega cap avio
        /// </summary>
        public static bool loaded = false;

        #endregion
        #endregion


        #region Metodes


        /// <summary>
        /// Actualitzem els resultats obtinguts de la RAM a les variables de resultat
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(oilTempOffset, ref oilTempResult);
            PeltaFen.Read(oilTempOffset2, ref oilTempResult2);

            PeltaFen.Read(oilTempGeneralOffset, ref oilTempGeneralResult);
            PeltaFen.Read(oilTempGeneralOffset2, ref oilTempGeneralResult2);

            PeltaFen.Read(battOffset, ref battResult);

        }

        public static void update()
        {
            loaded = true;
            updatePositions();

        }

        public static void updatePositions()
        {
            // Any nonzero battery reading counts as powered.
            batt = Convert.ToBoolean(battResult);

            //Calculem l'angle incial
            if (batt == true)
            {
                // The short is divided by the integer 117, so the result is truncated before
                // scaling. For example, raw 11700 gives 100, then 100 * 1.8 + 32 = 212, then (212
                // - 150) * 0.83 = 51.46. Raw 11699 truncates to 99 and gives 49.966.
                oilTempAgulla = oilTempResult / 117;
                oilTempAgulla = ((oilTempAgulla * 1.8) + 32);
                oilTempAgulla = (oilTempAgulla - 150) * 0.83;

                // This sets only a lower bound, which is also the battery-off value; high readings
                // are not capped.
                if (oilTempAgulla < -3)
                {
                    oilTempAgulla = -3;
                }

                // This uses the same truncating division with no clamp. For example, raw 11700
                // gives 100 * 0.583 = 58.3.
                oilTempAgullaBaronL = oilTempResult / 117;
                oilTempAgullaBaronL = oilTempAgullaBaronL * 0.583;

                oilTempAgullaBaronR = oilTempResult2 / 117;
                oilTempAgullaBaronR = oilTempAgullaBaronR * 0.583;

                // This subtracts 491.67 and divides by 1.8 (the Rankine-to-Celsius conversion),
                // then scales by 0.625 and shifts by -128. For example, 671.67 gives 100, then
                // 62.5, then -65.5.
                angleObjectiuOilTempA350L = (((float)((oilTempGeneralResult - 491.67f) / 1.8f) * 0.625f) - 128);
                angleObjectiuOilTempA350R = (((float)((oilTempGeneralResult2 - 491.67f) / 1.8f) * 0.625f) - 128);
            }
            else if (batt == false)
            {
                // With no battery, the two 0.583-scaled targets are not reset, so they keep their
                // last computed values.
                oilTempAgulla = -3;
                angleObjectiuOilTempA350L = -140;
                angleObjectiuOilTempA350R = -140;
            }

            //Actualitzem la posicio objectiu de les agulles per passarli valors a la fase de easing
            angleObjectiuOilTemp = (float)oilTempAgulla;
            angleObjectiuOilTempBaronL = (float)oilTempAgullaBaronL;
            angleObjectiuOilTempBaronR = (float)oilTempAgullaBaronR;

            easing();
        }

        /// <summary>
        /// Each step adds one eighth of the remaining gap. Moving from 0 toward 64 gives 8, then
        /// 15, then about 21.1. The last two blocks reuse difOilTempBaronL/R as scratch, so after a
        /// call those fields hold the differences for the double-based pair.
        /// </summary>
        private static void easing()
        {
            difOilTemp = angleObjectiuOilTemp - angleActualOilTemp;
            angleActualOilTemp += difOilTemp / 8;

            difOilTempBaronL = angleObjectiuOilTempBaronL - angleActualOilTempBaronL;
            angleActualOilTempBaronL += difOilTempBaronL / 8;

            difOilTempBaronR = angleObjectiuOilTempBaronR - angleActualOilTempBaronR;
            angleActualOilTempBaronR += difOilTempBaronR / 8;

            difOilTempBaronL = angleObjectiuOilTempA350L - angleActualOilTempA350L;
            angleActualOilTempA350L += difOilTempBaronL / 8;

            difOilTempBaronR = angleObjectiuOilTempA350R - angleActualOilTempA350R;
            angleActualOilTempA350R += difOilTempBaronR / 8;
        }
        #region Test

        public string test()
        {
            string devolver = "Oil_Temp: " + oilTempAgulla.ToString() + " - " + angleActualOilTemp.ToString() + " - " + Environment.NewLine;
            return devolver;
        }
        #endregion

        #endregion
    }
}
