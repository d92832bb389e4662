/*
 * Reads six raw values through PeltaFen.Read into static result fields and turns them into eased
 * positions and angles for an attitude display: pitch rotated by bank, a second pitch/bank pair
 * (the flight director), and a central indicator. updateValues fills the results and sets updated.
 * update sets loaded and runs updatePositions only while updated is set; updatePositions computes
 * target values, moves the public "Actual" fields toward them through easing, then clears updated.
 * So a call to update advances the animation only after a fresh read. All state is static and
 * shared by every caller.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    public class Attitude
    {
        #region Offsets i Resultats

        /// <summary>
        /// Set at the end of updateValues and cleared at the end of updatePositions, so update
        /// recomputes positions once per fresh read and does nothing on later calls until the next
        /// read.
        /// </summary>
        public static bool updated = false;
        public static int pitchOffset = 0x2F70;
        /// <summary>
        /// Each Offset is passed to PeltaFen.Read together with the Result field of the same name,
        /// which is filled by ref.
        /// </summary>
        public static double pitchResult = 0;
        public static int bankOffset = 0x2F78;
        public static double bankResult = 0;
        public static int flightDirectorActiveOffset = 0x2ee0;
        /// <summary>
        /// Only the value 1 switches flightDirectorActive on; 0 or any other value leaves it off.
        /// </summary>
        public static int flightDirectorActiveResult = 0;
        public static int pitchFDOffset = 0x2ee8;
        public static double pitchFDResult = 0;
        public static int bankFDOffset = 0x2ef0;
        public static double bankFDResult = 0;
        public static int avioOffset = 0x5001;
        /// <summary>
        /// A byte, so 0..255; updatePositions scales it to 0..40 for the central indicator.
        /// </summary>
        public static byte avioResult = 0;

        /// <summary>
        /// updated is raised only after all six reads return. If a read throws, the flag stays
        /// false and update keeps showing the previous positions.
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(pitchOffset, ref pitchResult);
			PeltaFen.Read(bankOffset, ref bankResult);
			PeltaFen.Read(pitchFDOffset, ref pitchFDResult);
			PeltaFen.Read(bankFDOffset, ref bankFDResult);
            PeltaFen.Read(avioOffset, ref avioResult);
            PeltaFen.Read(flightDirectorActiveOffset, ref flightDirectorActiveResult);

            updated = true;
        }

        #endregion

        #region Propietats de lògica

        /// <summary>
        /// Intermediate values recomputed on every updatePositions call. posicioPitch and
        /// posicioPitchFD are clamped to -1..1, and the bank angles are in degrees 0..360.
        /// </summary>
        private static double posicioPitch = 0;
        private static double angleBank = 0;
        private static double posicioPitchFD = 0;
        private static double angleBankFD = 0;
        private static double posicioAvio = 0;
        private static double posicioAvioAnterior = 0;
        private static double incrementPosicioAvio = 0;
        private static double posicioPitchX = 0;
        private static double posicioPitchY = 0;
        private static double posicioPitchXFD = 0;
        private static double posicioPitchYFD = 0;

        #endregion

        #region Propietats d'efecte moviment

        /// <summary>
        /// The Objectiu fields hold the targets computed from the last read, and easing moves the
        /// matching Actual fields toward them. Each dif field holds the gap from the latest step.
        /// For the two bank angles, the _Temp fields accumulate the eased value, which is wrapped
        /// into 0..360 and then copied to the Actual field.
        /// </summary>
        public static float  posicioObjectiuPitchX = 0;
        public static float  posicioActualPitchX = 0;
        private static float difPitchX = 0;
        public static float  posicioObjectiuPitchY = 0;
        public static float  posicioActualPitchY = 0;
        private static float difPitchY = 0;
        private static float angleObjectiuBank = 0;
        public static float  angleActualBank = 0;
        private static float difBank = 0;
        public static float  angleActualBank_Temp = 0;
        public static float  posicioObjectiuPitchFDX = 0;
        public static float  posicioActualPitchFDX = 0;
        private static float difPitchFDX = 0;
        public static float  posicioObjectiuPitchFDY = 0;
        public static float  posicioActualPitchFDY = 0;
        private static float difPitchFDY = 0;
        private static float angleObjectiuBankFD = 0;
        public static float  angleActualBankFD = 0;
        private static float difBankFD = 0;
        public static float  angleActualBankFD_Temp = 0;
        private static float posicioObjectiuAvio = 0;
        public static float  posicioActualAvio = 0;
        private static float difAvio = 0;
        public static float  posicioIndicadorCentralObjectiu = 0;
        public static float  posicioIndicadorCentralActual = 0;
        private static float difIndicador = 0;

        /// <summary>
        /// flightDirectorActive is derived from flightDirectorActiveResult in updatePositions;
        /// loaded becomes true on the first update call.
        /// </summary>
        public static bool flightDirectorActive = false;
        public static bool loaded = false;

        #endregion

        public static void update()
        {
            loaded = true;
            if (updated)
            {
                updatePositions();
            }
        }

        public static void updatePositions()
        {
            #region Càlculs

            #region Avio Viradal

            // avioResult * 40 is an int product and / 255 is integer division, so the value is
            // truncated before the float store. For example, 128 gives 5120 / 255 = 20, and 255
            // gives 40.
            posicioIndicadorCentralObjectiu = avioResult * 40 / 255;

            #endregion

            flightDirectorActive = flightDirectorActiveResult == 1;

            #region Pitch

            // Negative bank readings are moved into 0..360 by adding 360, so -30 becomes 330.
            angleBank = bankResult;
            if(angleBank < 0) angleBank = 360 + angleBank;
            // Pitch is scaled so that ±30 maps to ±1, and anything beyond is clamped. For example,
            // 15 gives 0.5 and 45 gives 1.
            posicioPitch = pitchResult / 30;
            if (posicioPitch > 1)
            {
                posicioPitch = 1;
            }
            else if (posicioPitch < -1)
            {
                posicioPitch = -1;
            }

            // The bank is converted to radians. Every quadrant branch below works out to X =
            // p·sin(bank) and Y = p·cos(bank), which rotates the pitch offset with the bank. For
            // example, bank 30° with p 0.5 gives X 0.25 and Y ≈ 0.433.
            double angleBankPitch = angleBank * (Math.PI / 180);
            if (angleBankPitch != 0 & angleBankPitch != Math.PI / 2 & angleBankPitch != Math.PI & angleBankPitch != Math.PI * 1.5)
            {
                //Espectre positiu i negatiu de l'angle
                if ((angleBankPitch > 0 & angleBankPitch < Math.PI/2) || (angleBankPitch < -(Math.PI*1.5) & angleBankPitch > -(Math.PI*2)))// < 90 or < -270 +360
                {
                    posicioPitchY = posicioPitch * Math.Cos(angleBankPitch);
                    posicioPitchX = posicioPitch * Math.Sin(angleBankPitch);
                }
                else if ((angleBankPitch > Math.PI / 2 & angleBankPitch < Math.PI) || (angleBankPitch < -Math.PI & angleBankPitch > -(Math.PI*1.5)))// < 180 or < -180 +360
                {
                    // Since sin(a − π/2) = −cos a and cos(a − π/2) = sin a, this branch also
                    // yields Y = p·cos a and X = p·sin a.
                    posicioPitchY = -(posicioPitch * Math.Sin(angleBankPitch - Math.PI / 2));
                    posicioPitchX = posicioPitch * Math.Cos(angleBankPitch - Math.PI / 2);
                }
                else if ((angleBankPitch > Math.PI & angleBankPitch < Math.PI * 1.5) || (angleBankPitch < -Math.PI / 2 & angleBankPitch > -Math.PI))// < 270 or < -90 +360
                {
                    posicioPitchY = posicioPitch * Math.Cos(angleBankPitch);
                    posicioPitchX = posicioPitch * Math.Sin(angleBankPitch);
                }
                else if ((angleBankPitch > Math.PI * 1.5 & angleBankPitch < Math.PI * 2) || (angleBankPitch < 0 & angleBankPitch > -Math.PI / 2))// < 360 or < 0 +360
                {
                    // After the negation below, Y is again p·cos a and X is p·sin a, matching the
                    // other quadrants.
                    posicioPitchY = posicioPitch * Math.Sin(angleBankPitch - Math.PI / 2);
                    posicioPitchX = posicioPitch * Math.Cos(angleBankPitch - Math.PI / 2);
                    posicioPitchY = -posicioPitchY;
                }
            }
            // The four exact axis angles are set directly: 0° gives (0, p), 180° gives (0, −p),
            // 90° gives (p, 0), and 270° gives (−p, 0). These are the sin/cos results without
            // residues such as cos(π/2) ≈ 6e-17. The branches only match when the degree-to-radian
            // product equals the constant exactly.
            if (angleBankPitch == 0)
            {
                //Espectre 0º reset a 0º
                posicioPitchX = 0;
                posicioPitchY = posicioPitch;
            }
            if (angleBankPitch == Math.PI | angleBankPitch == -Math.PI)
            {
                //Espectre 180º i -180º reset a 180º o -180º
                posicioPitchX = 0;
                posicioPitchY = posicioPitch;
                posicioPitchY = -posicioPitchY;
            }
            if (angleBankPitch == Math.PI / 2 | angleBankPitch == -Math.PI * 1.5)
            {
                //Espectre 90º i -270º reset a 90º o -270º
                posicioPitchX = posicioPitch;
                posicioPitchY = 0;
            }

            if (angleBankPitch == Math.PI * 1.5 | angleBankPitch == -Math.PI / 2)
            {
                //Espectre 270º i -90º reset a 270º o -90º
                posicioPitchX = posicioPitch;
                posicioPitchY = 0;
                posicioPitchX = -posicioPitchX;
            }
            #endregion

            #region Flight Director

            // The flight director uses the same normalisation, clamping and bank rotation as the
            // aircraft pitch, but on its own inputs and fields. easing then moves these values
            // more slowly, at 1/8 of the gap per call.
            angleBankFD = bankFDResult;
            if(angleBankFD < 0) angleBankFD = 360 + angleBankFD;
            posicioPitchFD = pitchFDResult / 30;
            if (posicioPitchFD > 1)
            {
                posicioPitchFD = 1;
            }
            else if (posicioPitchFD < -1)
            {
                posicioPitchFD = -1;
            }

            double angleBankPitchFD = angleBankFD * (Math.PI / 180);
            if (angleBankPitchFD != 0 & angleBankPitchFD != Math.PI / 2 & angleBankPitchFD != Math.PI & angleBankPitchFD != Math.PI * 1.5)
            {
                //Espectre positiu i negatiu de l'angle
                if ((angleBankPitchFD > 0 & angleBankPitchFD < Math.PI / 2) || (angleBankPitchFD < -(Math.PI * 1.5) & angleBankPitchFD > -(Math.PI * 2)))// < 90 or < -270 +360
                {
                    posicioPitchYFD = posicioPitchFD * Math.Cos(angleBankPitchFD);
                    posicioPitchXFD = posicioPitchFD * Math.Sin(angleBankPitchFD);
                }
                else if ((angleBankPitchFD > Math.PI / 2 & angleBankPitchFD < Math.PI) || (angleBankPitchFD < -Math.PI & angleBankPitchFD > -(Math.PI * 1.5)))// < 180 or < -180 +360
                {
                    posicioPitchYFD = -(posicioPitchFD * Math.Sin(angleBankPitchFD - Math.PI / 2));
                    posicioPitchXFD = posicioPitchFD * Math.Cos(angleBankPitchFD - Math.PI / 2);
                }
                else if ((angleBankPitchFD > Math.PI & angleBankPitchFD < Math.PI * 1.5) || (angleBankPitchFD < -Math.PI / 2 & angleBankPitchFD > -Math.PI))// < 270 or < -90 +360
                {
                    posicioPitchYFD = posicioPitchFD * Math.Cos(angleBankPitchFD);
                    posicioPitchXFD = posicioPitchFD * Math.Sin(angleBankPitchFD);
                }
                else if ((angleBankPitchFD > Math.PI * 1.5 & angleBankPitchFD < Math.PI * 2) || (angleBankPitchFD < 0 & angleBankPitchFD > -Math.PI / 2))// < 360 or < 0 +360
                {
                    posicioPitchYFD = posicioPitchFD * Math.Sin(angleBankPitchFD - Math.PI / 2);
                    posicioPitchXFD = posicioPitchFD * Math.Cos(angleBankPitchFD - Math.PI / 2);
                    posicioPitchYFD = -posicioPitchYFD;
                }
            }
            if (angleBankPitchFD == 0)
            {
                //Espectre 0º reset a 0º
                posicioPitchXFD = 0;
                posicioPitchYFD = posicioPitchFD;
            }
            if (angleBankPitchFD == Math.PI | angleBankPitchFD == -Math.PI)
            {
                //Espectre 180º i -180º reset a 180º o -180º
                posicioPitchXFD = 0;
                posicioPitchYFD = posicioPitchFD;
                posicioPitchYFD = -posicioPitchYFD;
            }
            if (angleBankPitchFD == Math.PI / 2 | angleBankPitchFD == -Math.PI * 1.5)
            {
                //Espectre 90º i -270º reset a 90º o -270º
                posicioPitchXFD = posicioPitchFD;
                posicioPitchYFD = 0;
            }

            if (angleBankPitchFD == Math.PI * 1.5 | angleBankPitchFD == -Math.PI / 2)
            {
                //Espectre 270º i -90º reset a 270º o -90º
                posicioPitchXFD = posicioPitchFD;
                posicioPitchYFD = 0;
                posicioPitchXFD = -posicioPitchXFD;
            }

            #endregion

            #region Avio Vertical

            if (posicioAvioAnterior != posicioAvio)
            {
                if ((posicioAvioAnterior > 220 & posicioAvioAnterior <= 255) & (posicioAvio >= 0 & posicioAvio < 20)) { incrementPosicioAvio = ((255 - posicioAvioAnterior) + posicioAvio) / 100; }
                else if ((posicioAvioAnterior < 80 & posicioAvioAnterior >= 0) & (posicioAvio <= 255 & posicioAvio > 235)) { incrementPosicioAvio = ((0 - posicioAvioAnterior) - (255 - posicioAvio)) / 100; }
                else { incrementPosicioAvio = (posicioAvio - posicioAvioAnterior) / 100; }
                posicioAvioAnterior = posicioAvio;
            }
            posicioAvio = posicioAvio + incrementPosicioAvio;
            if (posicioAvio > 1) { posicioAvio = 1; }
            else if (posicioAvio < -1) { posicioAvio = -1; }

            #endregion

            #region Guarda valors calculats

            // Targets are narrowed to float here, and easing reads only these Objectiu fields. The
            // bank targets stay in degrees, while the pitch positions are in the -1..1 scale.
            posicioObjectiuPitchX = (float)posicioPitchX;
            posicioObjectiuPitchY = (float)posicioPitchY;
            posicioObjectiuPitchFDX = (float)posicioPitchXFD;
            posicioObjectiuPitchFDY = (float)posicioPitchYFD;
            angleObjectiuBank = (float)angleBank;
            angleObjectiuBankFD = (float)angleBankFD;
            posicioObjectiuAvio = (float)posicioAvio;

            #endregion
            #endregion

            // updated is cleared only after easing has run, so this call consumes the current
            // read.
            easing();
            updated = false;
        }

        /// <summary>
        /// Each value moves a fixed fraction of its remaining gap per call, so it approaches the
        /// target geometrically without landing on it exactly. With a target of 0.6 from 0, pitch
        /// moves to 0.2, then 0.333, then 0.422.
        /// </summary>
        private static void easing()
        {
            #region Posició pitch
            // Pitch position closes 1/3 of the gap per call.
            difPitchX = posicioObjectiuPitchX - posicioActualPitchX;
            posicioActualPitchX = posicioActualPitchX + (difPitchX / 3);
            difPitchY = posicioObjectiuPitchY - posicioActualPitchY;
            posicioActualPitchY = posicioActualPitchY + (difPitchY / 3);
            #endregion

            #region Posició FD
            // Flight-director position closes 1/8 per call, so it lags the aircraft pitch.
            difPitchFDX = posicioObjectiuPitchFDX - posicioActualPitchFDX;
            posicioActualPitchFDX = posicioActualPitchFDX + (difPitchFDX / 8);
            difPitchFDY = posicioObjectiuPitchFDY - posicioActualPitchFDY;
            posicioActualPitchFDY = posicioActualPitchFDY + (difPitchFDY / 8);
            #endregion

            #region Posició Indicador Central
            // The central indicator closes 1/4 of the gap per call, using the 0..40 target.
            difIndicador = posicioIndicadorCentralObjectiu - posicioIndicadorCentralActual;
            posicioIndicadorCentralActual = posicioIndicadorCentralActual + (difIndicador / 4);
            #endregion

            #region Rotaci
            // Bank de l'avió
            if (angleActualBank > 320 & angleActualBank <= 360 & (angleObjectiuBank >= 0 & angleObjectiuBank < 20)) { difBank = 360 - angleActualBank + angleObjectiuBank; }
            else if (angleActualBank < 80 & angleActualBank >= 0 & (angleObjectiuBank <= 360 & angleObjectiuBank > 320)) { difBank = 0 - angleActualBank - (360 - angleObjectiuBank); }
            else { difBank = angleObjectiuBank - angleActualBank; }
            // Bank del FD
            if (angleActualBankFD > 320 & angleActualBankFD <= 360 & (angleObjectiuBankFD >= 0 & angleObjectiuBankFD < 20)) { difBankFD = 360 - angleActualBankFD + angleObjectiuBankFD; }
            else if (angleActualBankFD < 80 & angleActualBankFD >= 0 & (angleObjectiuBankFD <= 360 & angleObjectiuBankFD > 320)) { difBankFD = 0 - angleActualBankFD - (360 - angleObjectiuBankFD); }
            else { difBankFD = angleObjectiuBankFD - angleActualBankFD; }
            // Bank de l'avió + Flight director
            angleActualBank_Temp = angleActualBank_Temp + (difBank / 3);
            // difBank above takes the short way across 0/360: actual 350 with target 10 gives +20,
            // not −340, and actual 10 with target 350 gives −20. A third of that step is added to
            // the accumulator, which is then wrapped into 0..360, so 355 + 6.67 = 361.67 becomes
            // 1.67.
            if (angleActualBank_Temp > 360) { angleActualBank_Temp = angleActualBank_Temp - 360; }
            else if (angleActualBank_Temp < 0) { angleActualBank_Temp = 360 + angleActualBank_Temp; }
            angleActualBank = angleActualBank_Temp;
            // The flight-director bank uses the same wrap windows but moves 1/8 of the gap per
            // call.
            angleActualBankFD_Temp = angleActualBankFD_Temp + (difBankFD / 8);
            if (angleActualBankFD_Temp > 360) { angleActualBankFD_Temp = angleActualBankFD_Temp - 360; }
            else if (angleActualBankFD_Temp < 0) { angleActualBankFD_Temp = 360 + angleActualBankFD_Temp; }
            angleActualBankFD = angleActualBankFD_Temp;
            #endregion

            #region Avio Vertical
            difAvio = posicioObjectiuAvio - posicioActualAvio;
            posicioActualAvio = posicioActualAvio + (difAvio / 8);
            #endregion
        }

        /// <summary>
        /// An instance method that reads only static fields and returns a one-line text snapshot
        /// ending in a newline.
        /// </summary>
        public string test()
        {
            string Text = "ATTITUDE: " + posicioPitch + " - " + angleBank + angleActualBank + " - " + posicioAvio + posicioActualAvio;
            Text = Text + System.Environment.NewLine;
            return Text;
        }
    }
}
