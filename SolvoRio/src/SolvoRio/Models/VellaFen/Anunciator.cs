using System;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Annunciator lights; the boost pump light follows the fuel pump switch byte that the
    /// cockpit writes at 0x3104.
    /// </summary>
    public class Anunciator
    {
        public enum Estats { off, on }

        private static int fuelPumpOffset = 0x3104;
        private static byte fuelPumpResult = 0;

        public static Estats BoostPump = Estats.off;

        public static bool loaded = false;

        public static void updateValues()
        {
            PeltaFen.Read(fuelPumpOffset, ref fuelPumpResult);
        }

        public static void update()
        {
            loaded = true;
            BoostPump = fuelPumpResult != 0 ? Estats.on : Estats.off;
        }

        public string test()
        {
            return "Anunciator: BoostPump " + BoostPump.ToString() + Environment.NewLine;
        }
    }
}
