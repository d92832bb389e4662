using System;
using System.Linq;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Oil pressure needles for two engines, plus a second pair with its own scale that is read as
    /// doubles.
    /// </summary>
    public class Oil_Press
    {
        #region variables
        #region Comunes
        public static bool updated = false;

        /// <summary>
        /// Both sets of offsets are read each update. Which needles are drawn is decided by the
        /// consumer.
        /// </summary>
        static int oilPressOffset = 0x8BA; // obtenim oil pressure, raw value from 0 to 128, angle from 0 to 80 psi
        static int oilPressOffset2 = 0x952; // obtenim oil pressure, raw value from 0 to 128, angle from 0 to 80 psi

        static short oilPressResult = 0;
        static short oilPressResult2 = 0;

        static int oilPressA350Offset = 0x3B60; //OIL_PRESS offset to read oil pressures
        static int oilPressA350Offset2 = 0x3AA0; //OIL_PRESS offset to read oil pressures

        static double oilPressA350Result = 0;
        static double oilPressA350Result2 = 0;

        static int battOffset = 0x281C;
        static int battResult = 0;

        static double oilPressAgulla = 0;
        static double oilPressAgulla2 = 0;
        static bool batt = true;


        #endregion

        #region Easing

        static float angleObjectiuOilPress = 0;
        public static float angleActualOilPress = 0;
        static float angleObjectiuOilPress2 = 0;
        public static float angleActualOilPress2 = 0;
        static float difOilPress = 0;

        static float angleObjectiuA350OilPress = 0;
        public static float angleActualA350OilPress = 0;
        static float angleObjectiuA350OilPress2 = 0;
        public static float angleActualA350OilPress2 = 0;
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
            PeltaFen.Read(oilPressOffset2, ref oilPressResult2);

            PeltaFen.Read(oilPressA350Offset, ref oilPressA350Result);
            PeltaFen.Read(oilPressA350Offset2, ref oilPressA350Result2);
            PeltaFen.Read(battOffset, ref battResult);

        }

        public static void update()
        {
            loaded = true;
            updatePositions();

        }

        public static void updatePositions()
        {
            batt = Convert.ToBoolean(battResult);

            if (batt == true)
            {
                //Calculem l'angle inicial
                oilPressAgulla = oilPressResult / 357.5;

                if (oilPressAgulla > 80) //Correccio de l'angle en el cas de que sigui massa gran
                { oilPressAgulla = 80; }
                else if (oilPressAgulla < 0)
                { oilPressAgulla = 0; } //Correccio de l'angle un cop que ha passat el zero

                //Calculem l'angle segon
                oilPressAgulla2 = oilPressResult2 / 357.5;

                if (oilPressAgulla2 > 80) //Correccio de l'angle en el cas de que sigui massa gran
                { oilPressAgulla2 = 80; }
                else if (oilPressAgulla2 < 0)
                { oilPressAgulla2 = 0; } //Correccio de l'angle un cop que ha passat el zero

                // Higher pressure lowers the angle from a rest value of 140. For example, 2880
                // gives 130. The result is not clamped.
                angleObjectiuA350OilPress = ((float)oilPressA350Result / -288) + 140;
                angleObjectiuA350OilPress2 = ((float)oilPressA350Result2 / -288) + 140;

            }
            else if (batt == false)
            {
                oilPressAgulla = 0;
                oilPressAgulla2 = 0;
                // With the battery off, this pair returns to 140 and the first pair returns to 0.
                angleObjectiuA350OilPress = 140;
                angleObjectiuA350OilPress2 = 140;

            }

            //Actualitzem la posicio objectiu de les agulles per passarli valors a la fase de easing
            angleObjectiuOilPress = (float)oilPressAgulla;
            angleObjectiuOilPress2 = (float)oilPressAgulla2;

            easing();
        }

        /// <summary>
        /// A single dif field is reused for each needle in turn, so each difference has to be
        /// computed directly before its own step. The first pair eases at 1/4 and the second pair
        /// at 1/8.
        /// </summary>
        private static void easing()
        {
            difOilPress = angleObjectiuOilPress - angleActualOilPress;
            angleActualOilPress += difOilPress / 4;

            difOilPress = angleObjectiuOilPress2 - angleActualOilPress2;
            angleActualOilPress2 += difOilPress / 4;

            difOilPress = angleObjectiuA350OilPress - angleActualA350OilPress;
            angleActualA350OilPress += difOilPress / 8;

            difOilPress = angleObjectiuA350OilPress2 - angleActualA350OilPress2;
            angleActualA350OilPress2 += difOilPress / 8;


        }
        #region Test

        public string test()
        {
            string devolver = "Oil_Press: " + oilPressAgulla.ToString() + " - " + angleActualOilPress.ToString() + " - " + Environment.NewLine;
            return devolver;

        }
        #endregion
        #endregion
    }
}
