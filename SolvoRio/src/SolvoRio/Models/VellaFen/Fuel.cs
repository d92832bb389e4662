/*
 * Converts fuel quantity readings into needle angles for three gauges: Fuel drives a left and a
 * right needle on one dial, while Fuel_Left and Fuel_Right each drive one needle on their own
 * dial. Each class follows the same cycle. updateValues reads quantity and battery words through
 * PeltaFen into static fields, and update sets loaded and calls updatePositions, which builds a
 * clamped target, or a rest position when the battery reads zero. easing then moves the public
 * angle an eighth of the remaining gap. The classes read the same offsets separately and keep no
 * state in common.
 */
using System;
using SolvoRio.Models.General;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Left and right fuel needles on one gauge; the left runs down from 360, the right up from 0.
    /// </summary>
    public class Fuel
    {
        public static bool updated = false;
        
        private static int fuelLeftOffset = 0x0B7C;
        private static int fuelLeftResult = 0;
        
        private static int fuelRightOffset = 0x0B94;
        private static int fuelRightResult = 0;

        /// <summary>
        /// Convert.ToBoolean treats any nonzero battery word as on, so only an exact 0 sends the
        /// needles to their rest positions.
        /// </summary>
        private static int battOffset = 0x281C;
        private static int battResult = 0;
        

        private static Double fuelLeftAgulla = 0;
        private static Double fuelRightAgulla = 0;

        private static bool batt = true;
        
        private static float angleObjectiuFuelLeft = 0;
        public static float angleActualFuelLeft = 0;
        private static float difFuelLeft = 0;

        private static float angleObjectiuFuelRight = 0;
        public static float angleActualFuelRight = 0;
        private static float difFuelRight = 0;

        public static void updateValues()
        {
            PeltaFen.Read(fuelLeftOffset, ref fuelLeftResult);
            PeltaFen.Read(fuelRightOffset, ref fuelRightResult);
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
            batt = Convert.ToBoolean(battResult);
            if (batt)
            {
                // 83886.08 raw units count as one unit before the 0.93 scale; the left needle is
                // held to 268..360.
                fuelLeftAgulla = 360 - (fuelLeftResult / 83886.08 * .93);
                // A raw 8388608 is 100 units and gives 360 - 93 = 267, which this limit lifts to
                // 268.
                if (fuelLeftAgulla < 268) fuelLeftAgulla = 268;
                else if (fuelLeftAgulla > 360) fuelLeftAgulla = 360;


                // The right needle is held to 0..92.
                fuelRightAgulla = fuelRightResult / 83886.08 * .93;
                // The same 8388608 reading gives 93 here, cut to 92, so both needles span 92
                // degrees of travel.
                if (fuelRightAgulla > 92) fuelRightAgulla = 92;
                else if (fuelRightAgulla < 0) fuelRightAgulla = 0;
            }
            else if (!batt)
            {
                // With the battery off the left needle rests at 360 and the right at 0, the same
                // positions a zero fuel reading gives when powered.
                fuelLeftAgulla = 360;
                fuelRightAgulla = 0;
            }

            angleObjectiuFuelLeft = (float)fuelLeftAgulla;
            angleObjectiuFuelRight = (float)fuelRightAgulla;

            easing();
        }
        private static void easing()
        {
            // A target of exactly 0 while the left needle sits above 0 is eased towards 360
            // instead.
            if (angleActualFuelLeft > 0 & angleObjectiuFuelLeft == 0) difFuelLeft = 360 - angleActualFuelLeft;
            else difFuelLeft = angleObjectiuFuelLeft - angleActualFuelLeft;
            // Starting from 0 with a target of 360, the needle moves 45 on the first call and
            // about 39.4 on the next.
            angleActualFuelLeft += difFuelLeft / 8.0f;



            // The right needle has no special case and eases straight by an eighth of the gap.
            difFuelRight = angleObjectiuFuelRight - angleActualFuelRight;
            angleActualFuelRight += difFuelRight / 8.0f;
        }
        

        /// <summary>
        /// Reports the left target and both eased angles as a debug line.
        /// </summary>
        public string test()
        {
            return "FUEL: " + fuelLeftAgulla.ToString() + " - " + angleActualFuelLeft.ToString() + " - " + angleActualFuelRight.ToString() + Environment.NewLine;
        }
    }

    /// <summary>
    /// Left fuel needle of a separate gauge, scaled by 0.73 and starting at 3.
    /// </summary>
    public class Fuel_Left
    {
        public static bool updated = false;
        
        /// <summary>
        /// Reads the same left-tank offset as Fuel, but keeps its own copy and its own scale.
        /// </summary>
        private static int fuelLeftOffset = 0x0B7C;
        private static int fuelLeftResult = 0;

        private static int battOffset = 0x281C;
        private static int battResult = 0;
        

        private static Double fuelLeftAgulla = 0;

        private static bool batt = true;

        private static float angleObjectiuFuelLeft = 0;
        public static float angleActualFuelLeft = 0;
        private static float difFuelLeft = 0;

        public static void updateValues()
        {
            PeltaFen.Read(fuelLeftOffset, ref fuelLeftResult);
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
        public static void updatePositions()
        {
            batt = Convert.ToBoolean(battResult);
            if (batt)
            {
                // Clamped to 3..76; without battery it falls to 0, below the powered minimum.
                fuelLeftAgulla = (fuelLeftResult / 83886.08 * .73) + 3;
                // A raw 8388608 is 100 units, giving 73 + 3 = 76, exactly the upper limit; a zero
                // reading gives the minimum 3.
                if (fuelLeftAgulla < 3) fuelLeftAgulla = 3;
                else if (fuelLeftAgulla > 76) fuelLeftAgulla = 76;
            }
            else if (!batt)
            {
                fuelLeftAgulla = 0;
            }

            angleObjectiuFuelLeft = (float)fuelLeftAgulla;

            easing();
        }
        private static void easing()
        {
            difFuelLeft = angleObjectiuFuelLeft - angleActualFuelLeft;
            // An eighth of the gap per call, so dropping from 76 to the unpowered 0 moves 9.5 on
            // the first call.
            angleActualFuelLeft += difFuelLeft / 8.0f;
        }
        
        public string test()
        {
            return "FUEL_LEFT: " + fuelLeftAgulla.ToString() + " - " + angleActualFuelLeft.ToString() + " - " + Environment.NewLine;
        }
    }

    /// <summary>
    /// Right fuel needle with the same scale and limits as Fuel_Left.
    /// </summary>
    public class Fuel_Right
    {
        public static bool updated = false;
        
        /// <summary>
        /// Same offset as Fuel's right needle, read into a separate field.
        /// </summary>
        private static int fuelRightOffset = 0x0B94;
        private static int fuelRightResult = 0;

        private static int battOffset = 0x281C;
        private static int battResult = 0;
        

        private static Double fuelRightAgulla = 0;

        private static bool batt = true;

        private static float angleObjectiuFuelRight = 0;
        public static float angleActualFuelRight = 0;
        private static float difFuelRight = 0;

        public static void updateValues()
        {
            PeltaFen.Read(fuelRightOffset, ref fuelRightResult);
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
        public static void updatePositions()
        {
            batt = Convert.ToBoolean(battResult);
            if (batt)
            {
                // Half of the 8388608 reading, 4194304, is 50 units and gives 50 * 0.73 + 3 =
                // 39.5.
                fuelRightAgulla = (fuelRightResult / 83886.08 * .73) + 3;
                if (fuelRightAgulla < 3) fuelRightAgulla = 3;
                else if (fuelRightAgulla > 76) fuelRightAgulla = 76;
            }
            else if (!batt)
            {
                // Without battery it drops to 0, below the powered minimum of 3.
                fuelRightAgulla = 0;
            }

            angleObjectiuFuelRight = (float)fuelRightAgulla;

            easing();
        }
        private static void easing()
        {
            difFuelRight = angleObjectiuFuelRight - angleActualFuelRight;
            // Eases an eighth of the gap per call, like Fuel_Left.
            angleActualFuelRight += difFuelRight / 8.0f;
        }
        
        public string test()
        {
            return "Fuel_Right: " + fuelRightAgulla.ToString() + " - " + angleActualFuelRight.ToString() + Environment.NewLine;
        }
    }
}
