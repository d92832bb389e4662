namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Two turbine fuel-flow needles, each eased at 1/8 per call.
    /// </summary>
    public class TurbineFuelFlow
    {
        #region variables


        #region Comunes

        public static bool updated = false;

        static int TurbineFuelFlowOffset1 = 0x918; //Offset del FF, en Kg/H
        /// <summary>
        /// Read as doubles and not clamped.
        /// </summary>
        static double TurbineFuelFlowResult1 = 0; //resultat de l'offset del FF

        static int TurbineFuelFlowOffset2 = 0x9B0; //Offset del FF, en Kg/H
        static double TurbineFuelFlowResult2 = 0; //resultat de l'offset del FF

        static double angleObjectiuAgulla1 = 0;
        public static double angleActualAgulla1 = 0;

        static double angleObjectiuAgulla2 = 0;
        public static double angleActualAgulla2 = 0;

        public static double difAgulla = 0;

        #endregion

        #region Estats

        /// <summary>
        /// Variable creada per a fer el bloqueig del programa final i no actualitzar si no es carrega cap avio
        /// </summary>
        public static bool loaded = false;

        #endregion

        #region easing

        #endregion


        #endregion


        #region Metodes


        /// <summary>
        /// Actualitzem els resultats obtinguts de la RAM a les variables de resultat
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(TurbineFuelFlowOffset1, ref TurbineFuelFlowResult1);
            PeltaFen.Read(TurbineFuelFlowOffset2, ref TurbineFuelFlowResult2);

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

                // The angle grows linearly from 118. For example, a raw value of 100 gives 118 +
                // 31 = 149 degrees.
                angleObjectiuAgulla1 = ((TurbineFuelFlowResult1 * 0.31f) + 118); // escala maxima a la posicio del FF-1
                angleObjectiuAgulla2 = ((TurbineFuelFlowResult2 * 0.31f) + 118); // escala maxima a la posicio del FF-2;

            easing();

        }

        private static void easing()
        {
            // The shared difAgulla field is overwritten for the second needle after the first
            // needle's step.
            difAgulla = angleObjectiuAgulla1 - angleActualAgulla1;
            angleActualAgulla1 += difAgulla / 8;


            difAgulla = angleObjectiuAgulla2 - angleActualAgulla2;
            angleActualAgulla2 += difAgulla / 8;

        }
        #region Test

        /// <summary>
        /// Returns an empty string. It adds nothing to the debug output.
        /// </summary>
        public string test()
        {
            string devolver = "";
            return devolver;

        }
        #endregion
        #endregion
    }
}
