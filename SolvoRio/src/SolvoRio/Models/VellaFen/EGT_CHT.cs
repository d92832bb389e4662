/*
 * Converts two sets of EGT and CHT readings, plus a battery flag, into needle targets for three
 * layouts: one single pair, and Baron1 and Baron2 pairs fed from the first and second readings.
 * updateValues passes every offset with its result field to PeltaFen.Read. update recomputes the
 * targets from the stored values on every call, and easing moves each public Actual angle one
 * eighth of the way to its target. All fields are static, so readings and angles are shared by
 * every caller.
 */
using System;
using SolvoRio.Models.General;

namespace SolvoRio.Models.VellaFen
{
    public class EGT_CHT
    {
        public static bool updated = false;

        private static int egtOffset = 0x3B70;
        private static Double egtResult = 0;
        private static int chtOffset = 0x08e8;
        private static Double chtResult = 0;

        private static int egtOffset2 = 0x3AB0;
        private static Double egtResult2 = 0;
        private static int chtOffset2 = 0x0980;
        private static Double chtResult2 = 0;

        private static int battOffset = 0x281C;
        private static int battResult = 0;


        private static Double egtAgulla = 0;
        private static Double chtAgulla = 0;


        private static Double egtAgullaBaron1 = 0;
        private static Double chtAgullaBaron1 = 0;


        private static Double egtAgullaBaron2 = 0;
        private static Double chtAgullaBaron2 = 0;

        private static bool batt = true;

        private static float angleObjectiuEgt = 0;
        public static float angleActualEgt = 0;

        private static float angleObjectiuEgtBaron1 = 0;
        public static float angleActualEgtBaron1 = 0;

        private static float angleObjectiuEgtBaron2 = 0;
        public static float angleActualEgtBaron2 = 0;

        public static float difEgt = 0;


        public static float angleObjectiuCht = 0;
        public static float angleActualCht = 0;

        public static float angleObjectiuChtBaron1 = 0;
        public static float angleActualChtBaron1 = 0;

        public static float angleObjectiuChtBaron2 = 0;
        public static float angleActualChtBaron2 = 0;

        public static float difCht = 0;

        public static void updateValues()
        {
            PeltaFen.Read(egtOffset, ref egtResult);
            PeltaFen.Read(chtOffset, ref chtResult);
            PeltaFen.Read(egtOffset2, ref egtResult2);
            PeltaFen.Read(chtOffset2, ref chtResult2);
            PeltaFen.Read(battOffset, ref battResult);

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
            // Dividing by -45 makes the needle swing negative: 1350 gives -30, and the result is
            // held between -91 and 0.
            egtAgulla = egtResult / -45;
            //egt
            egtAgullaBaron1 = egtResult / -45 * 3.53;
            // The Baron targets scale the same quotient by 3.53 and have 180 added later, with no
            // clamp: 1350 gives about -105.9 here and about 74.1 as the target.
            egtAgullaBaron2 = egtResult2 / -45 * 3.53;

            if (egtAgulla > 0) egtAgulla = 0;
            else if (egtAgulla < -91) egtAgulla = -91;

            // Convert.ToBoolean treats any nonzero value as true. When it is false, only chtAgulla
            // is zeroed, so the Baron CHT targets keep their last values.
            batt = Convert.ToBoolean(battResult);
            if (batt)
            {
                // A reading of 361 gives 50; the result is held between 0 and 93.
                chtAgulla = (chtResult - 200) / 3.22;
                if (chtAgulla < 0) chtAgulla = 0;
                else if (chtAgulla > 93) chtAgulla = 93;

                // For the Baron CHT targets, 392 maps to 200 and then to 200 × 0.252 - 125 =
                // -74.6; the result is floored at -120 and has no upper bound.
                chtAgullaBaron1 = (chtResult - 32) / (1.8f);
                chtAgullaBaron2 = (chtResult2 - 32) / (1.8f);
                chtAgullaBaron1 = chtAgullaBaron1 * (.252) - 125;
                chtAgullaBaron2 = chtAgullaBaron2 * (.252) - 125;
                if (chtAgullaBaron1 < -120) chtAgullaBaron1 = -120;
                if (chtAgullaBaron2 < -120) chtAgullaBaron2 = -120;
            }
            else if (!batt) chtAgulla = 0;

            angleObjectiuCht = (float)chtAgulla;
            angleObjectiuEgt = (float)egtAgulla;

            angleObjectiuChtBaron1 = (float)chtAgullaBaron1;
            angleObjectiuEgtBaron1 = (float)(egtAgullaBaron1 + 180);
            angleObjectiuChtBaron2 = (float)chtAgullaBaron2;
            angleObjectiuEgtBaron2 = (float)(egtAgullaBaron2 + 180);


            easing();
        }
        private static void easing()
        {
            difEgt = angleObjectiuEgt - angleActualEgt;
            angleActualEgt += difEgt / 8.0f;

            difCht = angleObjectiuCht - angleActualCht;
            angleActualCht += difCht / 8.0f;



            difEgt = angleObjectiuEgtBaron1 - angleActualEgtBaron1;
            angleActualEgtBaron1 += difEgt / 8.0f;

            difCht = angleObjectiuChtBaron1 - angleActualChtBaron1;
            angleActualChtBaron1 += difCht / 8.0f;



            difEgt = angleObjectiuEgtBaron2 - angleActualEgtBaron2;
            angleActualEgtBaron2 += difEgt / 8.0f;

            difCht = angleObjectiuChtBaron2 - angleActualChtBaron2;
            angleActualChtBaron2 += difCht / 8.0f;
        }
        

        public string test()
        {
            return "EGT_CHT: " + egtAgulla.ToString() + " - " + angleActualEgt.ToString() + chtAgulla.ToString() + " - " + angleActualCht.ToString() + Environment.NewLine;
        }
    }
}
