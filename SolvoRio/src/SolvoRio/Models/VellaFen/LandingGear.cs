/*
 * Reads the nose, left and right landing gear values from three offsets through PeltaFen.Read and
 * copies them unchanged into three public doubles. updateValues must run before update; otherwise
 * update republishes the previous readings, which are zero at start. The easing method is empty,
 * so each position jumps straight to the new value.
 */
using System;
using SolvoRio.Models.General;

namespace SolvoRio.Models.VellaFen
{
    public class LandingGear
    {
        #region variables


        #region Comunes

        public static bool updated = false;

        static int lgNoseOffset = 0x0BEC; // obtenim l'estat del landing gear del front
        static int lgNoseResult = 0;

        static int lgLeftOffset = 0x0BF4; // obtenim l'estat del landing gear de l'esquerra
        static int lgLeftResult = 0;

        static int lgRightOffset = 0x0BF0; // obtenim l'estat del landing gear de la dreta
        static int lgRightResult = 0;
        #endregion

        public static double posicioLgNose;
        public static double posicioLgLeft;
        public static double posicioLgRight;

        public static bool loaded = false;

        #endregion


        public static void updateValues()
        {
            PeltaFen.Read(lgNoseOffset, ref lgNoseResult);
            PeltaFen.Read(lgLeftOffset, ref lgLeftResult);
            PeltaFen.Read(lgRightOffset, ref lgRightResult);




        }

        public static void update()
        {
            loaded = true;
            updatePositions();

        }

        /// <summary>
        /// Raw integers are copied with no scaling, clamping or easing, unlike the needle classes
        /// beside it.
        /// </summary>
        public static void updatePositions()
        {
            posicioLgNose = lgNoseResult;
            posicioLgLeft = lgLeftResult;
            posicioLgRight = lgRightResult;
        }

        static void easing()
        {

        }
        public string test()
        {
            string devolver = "LANDING_GEAR: "  + lgNoseResult.ToString() + " - " + lgLeftResult.ToString() + " - " + lgRightResult.ToString() + Environment.NewLine;
            return devolver;

        }

    }
}
