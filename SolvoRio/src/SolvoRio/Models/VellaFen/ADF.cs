/*
 * Turns raw values filled in through PeltaFen.Read into two smoothly moving dial angles, one for
 * the needle and one for the OBS card. updateValues fills the three static result fields. update
 * then converts those fields into target angles and eases each current angle part of the way
 * toward its target, so the shown angles settle only over repeated calls. All state is static, so
 * every caller and every instance shares the same angles.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class ADF
    {
        public static bool updated = false;

        const int adfAgullaOffset = 3178;
        static short adfAgullaResult = 0;

        const int obsOffset = 3180;
        static short obsResult = 0;

        const int avionicsVoltageOffset = 0x281C;
        static int avionicsVoltageResult = 0;

        static double adfAgulla = 0;
        static float angleObjectiuAdfAgulla = 0;
        /// <summary>
        /// At the end of each easing step this is overwritten from anlgeActualAdfAgulla_Temp, which
        /// is the real accumulator, so a value written here from outside does not persist.
        /// </summary>
        public static float angleActualAdfAgulla = 0;
        static float difAdfAgulla = 0;
        public static float anlgeActualAdfAgulla_Temp = 0;

        static float angleObjectiuObs = 0;
        public static float angleActualObs = 0;
        static float difObs = 0;
        public static float anlgeActualObs_Temp = 0;

        public static bool loaded = false;

        public static void updateValues()
        {
            // Each result field is filled by reference, and update works from whatever these
            // fields last held, so before any read it uses their zero starting values.
            PeltaFen.Read(ADF.adfAgullaOffset, ref ADF.adfAgullaResult);
            PeltaFen.Read(ADF.obsOffset, ref ADF.obsResult);
            PeltaFen.Read(ADF.avionicsVoltageOffset, ref ADF.avionicsVoltageResult);
        }

        public static void update()
        {
            ADF.loaded = true;

            ADF.updatePositions();
        }

        public static void updatePositions()
        {
            // With a voltage result of zero or below, the needle target is forced to 0. Otherwise
            // the raw value is scaled by 0.0055: 1000 gives 5.5, while -1000 gives -5.5, which is
            // folded to 354.5.
            if (ADF.avionicsVoltageResult > 0)
            {
                ADF.adfAgulla = ADF.adfAgullaResult * 0.0055;
                if (ADF.adfAgulla < 0)
                    ADF.adfAgulla = 360 + ADF.adfAgulla;
            }
            else
            {
                ADF.adfAgulla = 0;
            }
            // The OBS target is 360 minus the raw value, with no voltage check and no folding.
            ADF.angleObjectiuObs = 360 - ADF.obsResult;
            ADF.angleObjectiuAdfAgulla = (float)ADF.adfAgulla;

            ADF.easing();
        }

        static void easing()
        {
            // The first two branches take the short way across 0/360. Actual 350 with target 10
            // gives 360-350+10 = 20 rather than -340, and actual 10 with target 350 gives 0-10-10
            // = -20. Every other case uses the plain difference.
            if (ADF.angleActualObs > 320 & ADF.angleActualObs <= 360 & ADF.angleObjectiuObs >= 0 & ADF.angleObjectiuObs < 20)
            {
                ADF.difObs = 360 - ADF.angleActualObs + ADF.angleObjectiuObs;
            }
            else if (ADF.angleActualObs < 80 & ADF.angleActualObs >= 0 & ADF.angleObjectiuObs <= 360 & ADF.angleObjectiuObs > 320)
            {
                ADF.difObs = 0 - ADF.angleActualObs - (360 - ADF.angleObjectiuObs);
            }
            else
            {
                ADF.difObs = ADF.angleObjectiuObs - ADF.angleActualObs;
            }

            // Each call moves the OBS a quarter of the remaining gap, so a gap of 20 turns 350
            // into 355. Results above 360 or below 0 are folded back by one turn.
            ADF.anlgeActualObs_Temp += (ADF.difObs / 4);
            if (ADF.anlgeActualObs_Temp > 360)
            {
                ADF.anlgeActualObs_Temp -= 360;
            }
            else if (ADF.anlgeActualObs_Temp < 0)
            {
                ADF.anlgeActualObs_Temp = 360 + ADF.anlgeActualObs_Temp;
            }
            ADF.angleActualObs = ADF.anlgeActualObs_Temp;



            if (ADF.angleActualAdfAgulla > 320 & ADF.angleActualAdfAgulla <= 360 & ADF.angleObjectiuAdfAgulla >= 0 & ADF.angleObjectiuAdfAgulla < 20)
            {
                ADF.difAdfAgulla = 360 - ADF.angleActualAdfAgulla + ADF.angleObjectiuAdfAgulla;
            }
            else if (ADF.angleActualAdfAgulla < 80 & ADF.angleActualAdfAgulla >= 0 & ADF.angleObjectiuAdfAgulla <= 360 & ADF.angleObjectiuAdfAgulla > 320)
            {
                ADF.difAdfAgulla = 0 - ADF.angleActualAdfAgulla - (360 - ADF.angleObjectiuAdfAgulla);
            }
            else
            {
                ADF.difAdfAgulla = ADF.angleObjectiuAdfAgulla - ADF.angleActualAdfAgulla;
            }

            // The needle moves only an eighth of its gap per call, so it settles more slowly than
            // the OBS card.
            ADF.anlgeActualAdfAgulla_Temp += (ADF.difAdfAgulla / 8);
            if (ADF.anlgeActualAdfAgulla_Temp > 360)
            {
                ADF.anlgeActualAdfAgulla_Temp -= 360;
            }
            else if (ADF.anlgeActualAdfAgulla_Temp < 0)
            {
                ADF.anlgeActualAdfAgulla_Temp = 360 + ADF.anlgeActualAdfAgulla_Temp;
            }
            ADF.angleActualAdfAgulla = ADF.anlgeActualAdfAgulla_Temp;

        }
        public string test()
        {
            return "ADF: " + ADF.adfAgulla.ToString() + " - " + ADF.angleActualAdfAgulla.ToString() + "-" + ADF.angleActualObs.ToString() + Environment.NewLine;
        }
    }
}
