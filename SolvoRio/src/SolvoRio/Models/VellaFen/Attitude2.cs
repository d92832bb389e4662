/*
 * Turns pitch and bank readings, and their flight-director counterparts, into eased target
 * positions and angles that callers read from the public Actual fields. updateValues passes each
 * offset and its result field by reference to PeltaFen.Read, then sets updated. update runs
 * updatePositions only while updated is set, and updatePositions clears it, so each read produces
 * one easing step. All state is static and shared by every caller.
 */
using System;
using SolvoRio.Models.General;

namespace SolvoRio.Models.VellaFen
{
    public class Attitude2
    {
        public static bool updated = false;
        
        public static int pitchOffset = 0x2f70;
        public static Double pitchResult = 0;
        public static int bankOffset = 0x2f78;
        public static Double bankResult = 0;

        public static int flightDirectorActiveOffset = 0x2ee0;
        public static int flightDirectorActiveResult = 0;
        public static int pitchFDOffset = 0x2ee8;
        public static Double pitchFDResult = 0;
        public static int bankFDOffset = 0x2ef0;
        public static Double bankFDResult = 0;

        private static Double posicioPitch = 0;
        private static Double posicioXObjectiu = 0;
        private static Double posicioYObjectiu = 0;
        public static float posicioXActual = 0;
        public static float posicioYActual = 0;

        private static Double FDposicioPitch = 0;
        private static Double FDposicioXObjectiu = 0;
        private static Double FDposicioYObjectiu = 0;
        public static float FDposicioXActual = 0;
        public static float FDposicioYActual = 0;


        /// <summary>
        /// Scratch gap reused by every step in easing; it is overwritten before each use.
        /// </summary>
        private static Double posicioDif = 0;

        private static Double angleObjectiu = 0;
        public static float angleActual = 0;

        private static Double FDangleObjectiu = 0;
        public static float FDangleActual = 0;

        public static bool flightDirectorActive = false;
        
        public static void updateValues()
        {
            PeltaFen.Read(pitchOffset, ref pitchResult);
            PeltaFen.Read(bankOffset, ref bankResult);
            PeltaFen.Read(pitchFDOffset, ref pitchFDResult);
            PeltaFen.Read(bankFDOffset, ref bankFDResult);
            PeltaFen.Read(flightDirectorActiveOffset, ref flightDirectorActiveResult);
            updated = true;
            return;
        }

        public static bool loaded = false;
        public static void update()
        {
            loaded = true;

            if (updated)
            {
                updatePositions();
            }
            return;
        }

        public static void updatePositions()
        {
            // Only an exact 1 counts as active; any other value reads as inactive.
            flightDirectorActive = flightDirectorActiveResult == 1;
            // Pitch is clamped to ±30 before it becomes a distance, so a reading of 45 places the
            // target as if it were 30.
            posicioPitch = (pitchResult > 30)? 30 : (pitchResult < -30)? -30 : pitchResult;
            angleObjectiu = MathHelper.ToRadians(bankResult);
            // Rotates the pitch distance by the bank angle: bank 0 gives (0, pitch), and bank 90
            // with pitch 10 gives about (-10, 0).
            posicioXObjectiu = Math.Sin(angleObjectiu) * -posicioPitch;
            posicioYObjectiu = Math.Cos(angleObjectiu) * posicioPitch;

            // The cue follows the gap between pitch and commanded pitch, clamped to ±50: pitch 5
            // and command 12 give -7.
            FDposicioPitch = (pitchResult - pitchFDResult);
            FDposicioPitch = (FDposicioPitch > 50) ? 50 : (FDposicioPitch < -50) ? -50 : FDposicioPitch;
            FDangleObjectiu = MathHelper.ToRadians(bankResult- bankFDResult);
            FDposicioXObjectiu = Math.Sin(FDangleObjectiu) * -FDposicioPitch;
            FDposicioYObjectiu = Math.Cos(FDangleObjectiu) * FDposicioPitch;

            easing();

            updated = false;
            return;
        }

        private static void easing()
        {
            posicioDif = posicioXObjectiu - posicioXActual;
            // Each call closes one eighth of the remaining gap, so a jump of 8 moves 1, then
            // 0.875, and so on.
            posicioXActual += (float)posicioDif / 8.0f;

            posicioDif = posicioYObjectiu - posicioYActual;
            posicioYActual += (float)posicioDif / 8.0f;

            posicioDif = angleObjectiu - angleActual;
            // The shift by a full turn happens only when the gap exceeds 1 radian and the current
            // angle lies beyond 0.95π: current 3.1 and target -3.1 give a gap of -6.2, so current
            // becomes about -3.18 and the new gap about 0.08.
            if (Math.Abs(posicioDif) > 1 && Math.Abs(angleActual) > Math.PI * 0.95)
            { //evitem que quan passa de positiu a negatiu o viceversa doni voltes pel mig del marcador
                if (posicioDif > 0) angleActual = (float)(angleActual + 2 * Math.PI);
                else angleActual = (float)(angleActual - 2 * Math.PI);
                posicioDif = angleObjectiu - angleActual;
            }
            angleActual += (float)posicioDif / 8.0f;

            posicioDif = FDposicioXObjectiu - FDposicioXActual;
            FDposicioXActual += (float)posicioDif / 8.0f;

            posicioDif = FDposicioYObjectiu - FDposicioYActual;
            FDposicioYActual += (float)posicioDif / 8.0f;

            posicioDif = FDangleObjectiu - FDangleActual;
            // Same full-turn shift as for angleActual, applied to the cue angle.
            if (Math.Abs(posicioDif) > 1 && Math.Abs(FDangleActual) > Math.PI * 0.95)
            { //evitem que quan passa de positiu a negatiu o viceversa doni voltes pel mig del marcador
                if (posicioDif > 0) FDangleActual = (float)(FDangleActual + 2 * Math.PI);
                else FDangleActual = (float)(FDangleActual - 2 * Math.PI);
                posicioDif = FDangleObjectiu - FDangleActual;
            }
            FDangleActual += (float)posicioDif / 8.0f;
        }

        public string test()
        {
            return "";
        }
    }
}
