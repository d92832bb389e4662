/*
 * Static fields hold program-wide state: the selected cockpit type, which defaults to Cessna172,
 * an estatConnexio integer, and load-screen and top-most flags with values.
 */
namespace SolvoRio.Models.General
{
    public class Cockpit
    {
        #region VARIABLES
        public static CockpitType ct = CockpitType.Cessna172;
        public static int estatConnexio = 0;
        public static bool loadScreen = false;
        public static string loadScreenName = "";
        public static bool topMostChange = false;
        public static bool topMostValue = false;
        #endregion

        public enum CockpitType { Cessna172, Cessna182, MooneyBravo, Baron58, Generic, Generic2, Generic400, Generic600, EagletP92};
    }
}
