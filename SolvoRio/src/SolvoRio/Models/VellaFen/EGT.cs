/*
 * Converts one reading into an eased needle angle: update runs updatePositions on every call,
 * whether or not updated is set, dividing the value last passed to PeltaFen.Read by 57.7 (577
 * gives a target of 10). Each call then moves angleActualEgt one eighth of the way toward that
 * target.
 */
using System;
using SolvoRio.Models.General;

namespace SolvoRio.Models.VellaFen
{
    public class EGT
    {
        public static bool updated = false;
        
        private static int egtOffset = 0x3B70;
        private static Double egtResult = 0;

        private static Double egtAgulla = 0;

        private static float angleObjectiuEgt = 0;
        public static float angleActualEgt = 0;
        private static float difEgt = 0;

        public static void updateValues()
        {
            PeltaFen.Read(egtOffset, ref egtResult);
            
            return;
        }


        public static bool loaded = false;
        public static void update()
        {
            loaded = true;

            updatePositions();
            return;
        }
        private static void updatePositions()
        {
            egtAgulla = egtResult / 57.7;

            angleObjectiuEgt = (float)egtAgulla;


            easing();
        }
        private static void easing()
        {
            difEgt = angleObjectiuEgt - angleActualEgt;
            angleActualEgt += difEgt / 8.0f;
        }
        
        public string test()
        {
            return "CHT: " + egtAgulla.ToString() + " - " + angleActualEgt.ToString() + Environment.NewLine;
        }
    }
}
