using System;
using System.Linq;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Outside air temperature needle with 1/8 smoothing.
    /// </summary>
    public class OAT
    {
        #region variables


        #region Comunes
        public static bool updated = false;
        static int oatOffset = 0x0E8C; //  obtenim del Outside Air Temperatura OAT, raw value from 0 to 183, angle in degrees Celsius
        static short oatResult = 0;
        static double oatAgulla = 0;

        #endregion

        #region Easing

        static float angleObjectiuOat = 0;
        public static float angleActualOat = 0;
        public static float difOat = 0;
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
            PeltaFen.Read(oatOffset, ref oatResult);
        }
        /// <summary>
        /// Actualitzem les posicions de les fletxes en funció del AB i el Cockpit
        /// </summary>
        public static void update()
        {
            loaded = true;
            updatePositions();


        }
        

        public static void updatePositions()
        {
            // Integer division of a short, so the target moves in whole steps. For example, 700 /
            // 341 = 2.
            oatAgulla = oatResult / 341;
            //Actualitzem la posicio objectiu de les agulles per passarli valors a la fase de easing
            angleObjectiuOat = (float)oatAgulla;

            easing();
        }
        

        /// <summary>
        /// The needle covers one eighth of the remaining gap per call. For example, from 0 to 8 the
        /// first step is 1.
        /// </summary>
        static void easing()
        {
            difOat = angleObjectiuOat - angleActualOat;
            angleActualOat += difOat / 8;
        }
        #region Test

        public string test()
        {
            string devolver = "OAT: " + oatAgulla.ToString() + " - " + angleActualOat.ToString() + Environment.NewLine;
            return devolver;

        }
        #endregion


        #endregion
    }
}
