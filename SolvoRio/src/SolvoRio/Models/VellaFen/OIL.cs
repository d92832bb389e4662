using System;
using System.Linq;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Oil pressure and oil temperature needles, gated by the battery value.
    /// </summary>
    public class OIL
    {
        #region variables


        #region Comunes

        public static bool updated = false;

        static int oilPressOffset = 0x08BA; // obtenim oil pressure, raw value from 0 to 128, angle from 0 to 80 psi
        static short oilPressResult = 0;

        static int oilTempOffset = 0x08B8; //obtenim oil temperature value
        static short oilTempResult = 0;

        /// <summary>
        /// Any non-zero value is treated as battery on.
        /// </summary>
        static int battOffset = 0x281C;
        static int battResult = 0;

        static double oilPressAgulla = 0;
        static double oilTempAgulla = 0;


        static bool batt = true;

        #endregion

        #region Easing
        
        static float angleObjectiuOilPress = 0;
        public static float angleActualOilPress = 0;
        static float difOilPress = 0;

        static float angleObjectiuOilTemp = 0;
        public static float angleActualOilTemp = 0;
        static float difOilTemp = 0;
        #endregion
        #region Easing Oil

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
            PeltaFen.Read(oilPressOffset, ref oilPressResult);
            PeltaFen.Read(oilTempOffset, ref oilTempResult);
            PeltaFen.Read(battOffset, ref battResult);

        }

        public static void update()
        {
            loaded = true;
            updatePositions();

        }

        public static void updatePositions()
        {
            // Convert.ToBoolean on an int returns true for any non-zero value.
            batt = Convert.ToBoolean(battResult);

            //Calculem l'angle incial
            if (batt == true)
            {
                oilPressAgulla = oilPressResult / 357.5;
                // Integer division of a short before conversion to Fahrenheit. For example, 11700
                // / 117 = 100, then 212 °F, then 360 - (137 × 0.57) = 281.91.
                oilTempAgulla = oilTempResult / 117;
                oilTempAgulla = ((oilTempAgulla * 1.8) + 32);
                oilTempAgulla = 360 - ((oilTempAgulla - 75) * 0.57);
            }
            else if (batt == false)
            {
                oilPressAgulla = 0;
                // With the battery off the temperature needle rests at 360 and the pressure needle
                // rests at 0.
                oilTempAgulla = 360;
            }

            

            //Actualitzem la posicio objectiu de les agulles per passarli valors a la fase de easing
            angleObjectiuOilPress = (float)oilPressAgulla;
            angleObjectiuOilTemp = (float)oilTempAgulla;

            easing();
        }

        private static void easing()
        {
            difOilPress = angleObjectiuOilPress - angleActualOilPress;
            angleActualOilPress += difOilPress / 8;

            // When the target is exactly 0, the needle moves toward 360 instead of 0, so it takes
            // the 0/360 rest position from above.
            if ((angleActualOilTemp > 0) & (angleObjectiuOilTemp == 0))
            {
                difOilTemp = 360 - angleActualOilTemp;
            }
            else
            {
                difOilTemp = angleObjectiuOilTemp - angleActualOilTemp;
            }


                angleActualOilTemp += difOilTemp / 8;

        }

        #region Test

        public string test()
        {
            string devolver = "OIL: " + oilPressAgulla.ToString() + " - " + angleActualOilPress.ToString() + " - " + angleActualOilTemp.ToString() + Environment.NewLine;
            return devolver;

        }
        #endregion

        #endregion
    }
}
