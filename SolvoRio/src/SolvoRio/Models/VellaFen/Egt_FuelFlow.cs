/*
 * Computes eased needle targets for one EGT gauge and three fuel-flow gauges, adding extra terms
 * driven by Anunciator.BoostPump, altimeterResult and mixtureResult. updateValues passes every
 * offset with its result field to PeltaFen.Read. update recomputes the targets from the stored
 * values on every call, and easing then advances the extra EGT, its swing and the pump increment
 * before moving the needles. Because the extra terms ease across calls, their effect builds up
 * over many update calls rather than appearing at once.
 */
using System;
using SolvoRio.Models.General;

namespace SolvoRio.Models.VellaFen
{
    public class Egt_FuelFlow
    {
        public static bool updated = false;

        private static int egtOffset = 0x3B70;
        private static Double egtResult = 0;

        private static int fuelFlowOffset = 0x0918;
        private static Double fuelFlowResult = 0;

        private static int fuelFlowOffset2 = 0x09b0;
        private static Double fuelFlowResult2 = 0;

        private static int battOffset = 0x281C;
        private static int battResult = 0;

        private static int altimeterOffset = 0x3324;
        private static int altimeterResult = 0;

        private static int mixtureOffset = 0x0890;
        private static short mixtureResult = 0;

        private static Double egtAgulla = 0;
        private static Double fuelFlowAgulla = 0;

        private static Double fuelFlowAgullaBaron1 = 0;

        private static Double fuelFlowAgullaBaron2 = 0;

        private static bool batt = true;

        private static float angleObjectiuEgt = 0;
        public static float angleActualEgt = 0;
        private static float difEgt = 0;

        private static float angleObjectiuFuelFlow = 0;
        public static float angleActualFuelFlow = 0;

        private static float angleObjectiuFuelFlowBaron1 = 0;
        public static float angleActualFuelFlowBaron1 = 0;

        private static float angleObjectiuFuelFlowBaron2 = 0;
        public static float angleActualFuelFlowBaron2 = 0;

        private static float difFuelFlow = 0;

        private static float incrementPumpObjectiu = 0f;
        private static float incrementPumpActual = 0f;
        private static float incrementEgtObjectiu = 0f;
        private static float incrementEgtActual = 0f;
        private static float oscilacioEgtObjectiu = -7;
        private static float oscilacioEgtActual = 0f;
        private static bool oscilacioEgtFlag = true;

        public static void updateValues()
        {
            PeltaFen.Read(egtOffset, ref egtResult);
            PeltaFen.Read(fuelFlowOffset, ref fuelFlowResult);
            PeltaFen.Read(fuelFlowOffset2, ref fuelFlowResult2);
            PeltaFen.Read(battOffset, ref battResult);
            PeltaFen.Read(altimeterOffset, ref altimeterResult);
            PeltaFen.Read(mixtureOffset, ref mixtureResult);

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
            // The pump target is 1.8 only while the boost pump is on; it is zeroed again below
            // when the needle hits the 50 cap or the battery is off.
            incrementPumpObjectiu = (Anunciator.BoostPump == Anunciator.Estats.on)? 1.8f : 0f;
            // Below 1000 the extra EGT target is 0 and the swing is off. Mixture strictly between
            // 8800 and 11000 targets 1000 and enables the swing only once the eased extra reaches
            // 980. Mixture between 11001 and 14000 targets 400 and leaves the swing flag
            // unchanged; 11000, 11001 and every other value target 0.
            if (altimeterResult >= 1000)
            {
                if (mixtureResult > 8800 && mixtureResult < 11000f)
                {
                    incrementEgtObjectiu = 1000f;
                    if(incrementEgtActual >= 980) oscilacioEgtFlag = true;
                    else oscilacioEgtFlag = false;
                }
                else if (mixtureResult > 11001 && mixtureResult < 14000f)
                {
                    incrementEgtObjectiu = 400f;
                }
                else
                {
                    incrementEgtObjectiu = 0f;
                    oscilacioEgtFlag = false;
                }
            }
            else { incrementEgtObjectiu = 0f; oscilacioEgtFlag = false; }




            // The eased extra EGT and its swing are added before the -45 divisor, so 1000 extra
            // moves the needle about 22 further.
            egtAgulla = (egtResult + incrementEgtActual + oscilacioEgtActual) / -45;

            if (egtAgulla > 0) egtAgulla = 0;
            else if (egtAgulla < -91) egtAgulla = -91;

            batt = Convert.ToBoolean(battResult);
            if (batt)
            {
                // Adds the eased pump increment, then bends the scale at 5: 28.8 gives 5 and then
                // 7, while 57.6 gives 10 and then (10 - 5) × 5.5 + 7 = 34.5, so the two branches
                // meet at 7.
                fuelFlowAgulla = fuelFlowResult / 5.76 + incrementPumpActual;
                if (fuelFlowAgulla <= 5) fuelFlowAgulla *= 1.4;
                else if (fuelFlowAgulla > 5) fuelFlowAgulla = (fuelFlowAgulla - 5) * 5.5 + 7;
                if (fuelFlowAgulla < 0) fuelFlowAgulla = 0;
                else if (fuelFlowAgulla > 93) fuelFlowAgulla = 93;

                // With the boost pump on, the needle stops at 50 and the pump target is zeroed, so
                // this call's easing pulls the increment toward 0.
                if (fuelFlowAgulla > 50 && Anunciator.BoostPump == Anunciator.Estats.on)
                {
                    fuelFlowAgulla = 50;
                    incrementPumpObjectiu = 0f;
                }

                // The Baron fuel targets have no clamp and no pump term: 57.6 gives 10 × 8.6 - 20
                // = 66.
                fuelFlowAgullaBaron1 = fuelFlowResult / 5.76 * 8.6 - 20;
                fuelFlowAgullaBaron2 = fuelFlowResult2 / 5.76 * 8.6 - 20;

            }
            else if (!batt)
            {
                // With the battery off, only this needle and the pump target drop to 0; the Baron
                // targets keep their last values.
                fuelFlowAgulla = 0;
                incrementPumpObjectiu = 0f;
            }

            angleObjectiuFuelFlow = (float)fuelFlowAgulla;
            angleObjectiuEgt = (float)egtAgulla;

            angleObjectiuFuelFlowBaron1 = (float)fuelFlowAgullaBaron1;
            angleObjectiuFuelFlowBaron2 = (float)fuelFlowAgullaBaron2;


            easing();
        }
        private static void easing()
        {
            //oscilacio
            if (oscilacioEgtFlag)
            {
                // Follows its target one ninety-sixth of the gap per call, flipping the target
                // between -10 and 0 near each end to make a slow swing.
                oscilacioEgtActual += (oscilacioEgtObjectiu - oscilacioEgtActual) / 96.0f;

                // The initial target of -7 is used for one step only: after that step the value is
                // still above -0.5, so the target becomes -10.
                if (oscilacioEgtActual <= -9.5) oscilacioEgtObjectiu = 0;
                else if (oscilacioEgtActual >= -0.5) oscilacioEgtObjectiu = -10;
            }
            else
            {
                oscilacioEgtActual = 0;
            }


            // The extra EGT moves 1/128 of its gap per call, capped at 0.5 either way. Rising from
            // 0 toward 1000, it climbs 0.5 per call until it is within 64 of the target, so
            // reaching 980, and with it the swing, takes about 2,000 calls.
            if (incrementEgtObjectiu == 0) incrementEgtActual += Math.Max((incrementEgtObjectiu - incrementEgtActual) / 128.0f, -0.5f);
            else
            {
                if (incrementEgtObjectiu - incrementEgtActual > 0)
                    incrementEgtActual += Math.Min((incrementEgtObjectiu - incrementEgtActual) / 128.0f, 0.5f);
                else
                    incrementEgtActual += Math.Max((incrementEgtObjectiu - incrementEgtActual) / 128.0f, -0.5f);
            }

            // The pump increment is uncapped, so about 63% of any change is reached after 128
            // calls.
            incrementPumpActual += (incrementPumpObjectiu - incrementPumpActual) / 128.0f;



            difEgt = angleObjectiuEgt - angleActualEgt;
            angleActualEgt += difEgt / 8.0f;

            difFuelFlow = angleObjectiuFuelFlow - angleActualFuelFlow;
            angleActualFuelFlow += difFuelFlow / 8.0f;

            difFuelFlow = angleObjectiuFuelFlowBaron1 - angleActualFuelFlowBaron1;
            // The Baron needles close 1/32 of gaps under 15 and otherwise step a fixed 0.25, so a
            // jump of 40 takes about 100 calls before the proportional step takes over.
            if (Math.Abs(difFuelFlow) < 15) angleActualFuelFlowBaron1 += difFuelFlow / 32.0f;
            else angleActualFuelFlowBaron1 += (difFuelFlow > 0)? 0.25f : -0.25f;

            difFuelFlow = angleObjectiuFuelFlowBaron2 - angleActualFuelFlowBaron2;
            if (Math.Abs(difFuelFlow) < 15) angleActualFuelFlowBaron2 += difFuelFlow / 32.0f;
            else angleActualFuelFlowBaron2 += (difFuelFlow > 0)? 0.25f : -0.25f;
        }

        public string test()
        {
            return "EGT_FuelFlow: " + egtAgulla.ToString() + " - " + angleActualEgt.ToString() + fuelFlowAgulla.ToString() + " - " + angleActualFuelFlow.ToString() + Environment.NewLine;
        }
    }
}
