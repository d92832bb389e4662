/*
 * Turns simulator reads into digit strings and visibility flags for a clock, a stopwatch and a
 * temperature or voltage readout. updateValues fills the *_Result fields, and update then runs
 * updatePositions, which copies them into working fields, acts on the select, control and volts
 * buttons, and writes sevenSegment1 to 9, fText and the flags. The mode and temp_volt strings, the
 * stopwatch counts and the *_ant copies persist between calls, so the button edges and the
 * redraw-on-change tests depend on updateValues running before each update.
 */
using System;

namespace SolvoRio.Models.VellaFen
{
    /// <summary>
    /// Digital clock: mode cycles through clock, crono_zero, crono_on and crono_off; temp_volt
    /// cycles through temp, tempf and volt. The digits are exposed as strings with visibility
    /// flags.
    /// </summary>
    public class Clock
    {
        #region Offsets i Resultats
        public static bool updated = false;

        /// <summary>
        /// Changed only by the select and control buttons. In crono_zero and crono_off no drawing
        /// branch runs for digits 1 to 6, so they keep whatever the buttons or the last tick wrote.
        /// </summary>
        private static string mode = "clock";
        /// <summary>
        /// The drawing code tests temp and tempf and sends any other value to the volts branch.
        /// </summary>
        private static string temp_volt = "temp";
        private static int ClockGraus_Offset = 0xE8C;
        private static int ClockHores_Offset = 0x238;
        private static int ClockMinuts_Offset = 0x239;
        private static int ClockSegons_Offset = 0x23A;
        private static int ClockVolts_Offset = 0x500B;
        private static int ClockSelect_Offset = 0x500C;
        private static int ClockControl_Offset = 0x500D;
        /// <summary>
        /// Same offset that CHT reads for its battery value.
        /// </summary>
        private static int Batt_Offset = 0x281C;
        private static int volts_Offset = 0x2840;

        private static short ClockGraus_Result = 0;
        private static byte ClockHores_Result = 0;
        private static byte ClockMinuts_Result = 0;
        private static byte ClockSegons_Result = 0;
        private static byte ClockVolts_Result = 0;
        private static byte ClockSelect_Result = 0;
        private static byte ClockControl_Result = 0;
        /// <summary>
        /// Read as an int, and the display is shown only when it equals exactly 1, so any other
        /// value, 2 included, hides it.
        /// </summary>
        public static int Batt_Result = 0;
        private static double volts_Result = 0;

        /// <summary>
        /// Does not set updated, and update runs updatePositions whether or not this ran first.
        /// </summary>
        public static void updateValues()
        {
            PeltaFen.Read(ClockGraus_Offset, ref ClockGraus_Result);
            PeltaFen.Read(ClockHores_Offset, ref ClockHores_Result);
            PeltaFen.Read(ClockMinuts_Offset, ref ClockMinuts_Result);
            PeltaFen.Read(ClockSegons_Offset, ref ClockSegons_Result);
            PeltaFen.Read(ClockVolts_Offset, ref ClockVolts_Result);
            PeltaFen.Read(ClockSelect_Offset, ref ClockSelect_Result);
            PeltaFen.Read(ClockControl_Offset, ref ClockControl_Result);
            PeltaFen.Read(Batt_Offset, ref Batt_Result);
            PeltaFen.Read(volts_Offset, ref volts_Result);
        }

        #endregion

        #region Propietats de lògica
        /// <summary>
        /// Holds the raw read until updatePositions divides it by 256. In tempf mode with power on
        /// it is then overwritten with Fahrenheit, so its unit depends on the last mode drawn.
        /// </summary>
        public static int temp;
        private static double volt;

        private static byte hores;
        private static byte hores_ant;
        private static byte minuts;
        private static byte minuts_ant;
        private static byte segons;
        private static byte segons_ant;
        private static int batt = 0;
        /// <summary>
        /// Ranges kept by the tick logic: seconds and minutes 0 to 59, hours 0 to 99.
        /// </summary>
        private static int crono_segons;
        private static int crono_minuts;
        private static int crono_hores;
        /// <summary>
        /// The three button values are public copies of the current read, and each *_ant field
        /// holds the value from the previous call for edge detection.
        /// </summary>
        public static int botoVolts = 0;
        private static int botoVolts_ant = 0;
        public static int botoSel = 0;
        private static int botoSel_ant = 0;
        public static int botoCntrl = 0;
        private static int botoCntrl_ant = 0;
        #endregion

        #region Propietats per fer el dibuix

        /// <summary>
        /// Digits 1 to 6 show hours, minutes and seconds in pairs, in clock or stopwatch mode.
        /// Digits 7 and 8 show the temperature or whole volts, and digit 9 shows tenths of a volt.
        /// </summary>
        public static string sevenSegment1 = "0";
        public static bool sevenSegment1Visible = true;

        public static string sevenSegment2 = "0";
        public static bool sevenSegment2Visible = true;

        public static string sevenSegment3 = "0";
        public static bool sevenSegment3Visible = true;

        public static string sevenSegment4 = "0";
        public static bool sevenSegment4Visible = true;

        public static string sevenSegment5 = "0";
        public static bool sevenSegment5Visible = true;

        public static string sevenSegment6 = "0";
        public static bool sevenSegment6Visible = true;

        public static string sevenSegment7 = "0";
        public static bool sevenSegment7Visible = true;

        public static string sevenSegment8 = "0";
        public static bool sevenSegment8Visible = true;

        public static string sevenSegment9 = "0";
        public static bool sevenSegment9Visible = true;

        /// <summary>
        /// Set to C, F or V. In volt mode fTextVisible is false, so the V is stored but not shown.
        /// </summary>
        public static string fText = "C";
        public static bool fTextVisible = true;

        /// <summary>
        /// puntVisible is true only in volt mode with power on, while puntsVisibles follows the
        /// battery value alone.
        /// </summary>
        public static bool puntVisible = true;
        public static bool puntsVisibles = true;

        #endregion

        public static bool loaded = false;

        /// <summary>
        /// With no updated check, edge detection compares against the previous call. Calling update
        /// twice on the same read finds the button already at 1 and does not trigger it again.
        /// </summary>
        public static void update()
        {
            loaded = true;
            updatePositions();
        }

        public static void updatePositions()
        {
            #region Clock

            // Scratch tens digit, reused by every digit split below.
            int intTemp = 0;
            temp = ClockGraus_Result;
            volt = volts_Result;
            hores = ClockHores_Result;
            minuts = ClockMinuts_Result;
            segons = ClockSegons_Result;
            batt = Batt_Result;
            botoVolts = ClockVolts_Result;
            botoSel = ClockSelect_Result;
            botoCntrl = ClockControl_Result;
            #endregion

            #region Botons
            // Each button acts only on the 0-to-1 edge; the *_ant values are stored at the end of
            // updatePositions, so holding a button down triggers it once.
            if (botoSel == 1 & botoSel_ant == 0)
            {
                if (mode == "clock")
                {
                    // Digits 7 to 9 and the temperature mode are left as they are when switching
                    // to the stopwatch.
                    mode = "crono_zero";
                    sevenSegment1 = "0";
                    sevenSegment2 = "0";
                    sevenSegment3 = "0";
                    sevenSegment4 = "0";
                    sevenSegment5 = "0";
                    sevenSegment6 = "0";
                    crono_hores = 0;
                    crono_minuts = 0;
                    crono_segons = 0;
                }
                else if (mode == "crono_off" | mode == "crono_on" | mode == "crono_zero")
                {
                    mode = "clock";
                    // 99 cannot equal a real hour, minute or second, so all clock digits are
                    // redrawn on the next pass.
                    hores_ant = 99;
                    minuts_ant = 99;
                    segons_ant = 99;
                }
            }
            // In clock mode the control button has no effect, since no branch matches.
            if (botoCntrl == 1 & botoCntrl_ant == 0)
            {
                if (mode == "crono_zero")
                {
                    mode = "crono_on";
                    // The stopwatch counts changes of the simulator seconds value, so it is seeded
                    // here to avoid counting a tick straight away.
                    segons_ant = segons;
                }
                else if (mode == "crono_on")
                {
                    // Freezes the shown digits, because the counting branch below runs only in
                    // crono_on.
                    mode = "crono_off";
                }
                else if (mode == "crono_off")
                {
                    mode = "crono_zero";
                    sevenSegment1 = "0";
                    sevenSegment2 = "0";
                    sevenSegment3 = "0";
                    sevenSegment4 = "0";
                    sevenSegment5 = "0";
                    sevenSegment6 = "0";
                    crono_hores = 0;
                    crono_minuts = 0;
                    crono_segons = 0;
                }
            }

            // These flags are set again further down in the same call: with power on the same
            // values are reapplied, and with power off they are all hidden.
            if (botoVolts == 1 & botoVolts_ant == 0)
            {
                if (temp_volt == "temp")
                {
                    temp_volt = "tempf";
                    fText = "F";
                    fTextVisible = true;
                    sevenSegment9Visible = false;
                    puntVisible = false;
                }
                else if (temp_volt == "tempf")
                {
                    temp_volt = "volt";
                    fText = "V";
                    fTextVisible = false;
                    sevenSegment9Visible = true;
                    puntVisible = true;
                }
                else if (temp_volt == "volt")
                {
                    temp_volt = "temp";
                    fText = "C";
                    fTextVisible = true;
                    sevenSegment9Visible = false;
                    puntVisible = false;
                }
            }
            #endregion

            // The raw temperature is divided by 256 with integer division, for example 5632 gives
            // 22.
            temp = temp / 256;
            // Buttons are handled above this test, so mode and temp_volt change even while the
            // display is dark.
            if (batt == 1)
            {
                sevenSegment1Visible = true;
                sevenSegment2Visible = true;
                sevenSegment3Visible = true;
                sevenSegment4Visible = true;
                sevenSegment5Visible = true;
                sevenSegment6Visible = true;
                sevenSegment7Visible = true;
                sevenSegment8Visible = true;
                fTextVisible = true;
                puntsVisibles = true;

                #region Volt
                if (temp_volt == "volt")
                {
                    fText = "V";
                    fTextVisible = false;
                    sevenSegment9Visible = true;
                    puntVisible = true;
                }
                #endregion

                #region Tempf
                // Region directives do not split statements, so the else below pairs with this if.
                // For volt, neither test matches and the volt block above stands.
                if (temp_volt == "tempf")
                {
                    fText = "F";
                    fTextVisible = true;
                    sevenSegment9Visible = false;
                    puntVisible = false;
                }
                #endregion

                else if (temp_volt == "temp")
                {
                    fText = "C";
                    fTextVisible = true;
                    sevenSegment9Visible = false;
                    puntVisible = false;
                }

                #region Temp
                if (temp_volt == "temp")
                {
                    if (temp < 0)
                    {
                        // The digits are the tens value and the units remainder; for example 22
                        // gives 2 and 2. Below zero only the tens digit carries the minus sign, so
                        // -15 gives -1 and 5.
                        intTemp = temp / 10;
                        // Integer division truncates toward zero, so -5 gives intTemp 0: digit 7
                        // shows -0 and digit 8 shows (0 - (-0.5)) * 10 = 5.
                        sevenSegment7 = "-" + Convert.ToString(-intTemp);
                        sevenSegment8 = Convert.ToString((int)((intTemp - ((decimal)temp / 10)) * 10));
                    }
                    else
                    {
                        intTemp = temp / 10;
                        sevenSegment7 = Convert.ToString(intTemp);
                        // Decimal holds tenths exactly, so 27 gives (2.7 - 2) * 10 = 7.0 exactly
                        // before the cast truncates it to 7.
                        sevenSegment8 = Convert.ToString((int)((((decimal)temp / 10) - intTemp) * 10));
                    }
                }
                else if (temp_volt == "tempf")
                {
                    // Celsius to Fahrenheit, truncated to int; for example 22 gives 71.6, shown as
                    // 71.
                    temp = (int)((temp * 9.0f / 5.0f) + 32.0f);
                    // Fahrenheit goes negative below about -17.8 C. For example, -20 C gives -4 F,
                    // which shows as -0 and 4.
                    if (temp < 0)
                    {
                        intTemp = temp / 10;
                        sevenSegment7 = "-" + Convert.ToString(-intTemp);
                        sevenSegment8 = Convert.ToString((int)((intTemp - ((decimal)temp / 10)) * 10));
                    }
                    else
                    {
                        intTemp = temp / 10;
                        sevenSegment7 = Convert.ToString(intTemp);
                        sevenSegment8 = Convert.ToString((int)((((decimal)temp / 10) - intTemp) * 10));
                    }
                }
                else
                {
                    // The tenths digit goes to segment 9 and the whole volts are split over
                    // segments 7 and 8; for example 28.4 gives 2, 8 and 4.
                    sevenSegment9 = Convert.ToString((int)(((decimal)volt - (int)volt) * 10));
                    // The cast truncates the volts, so 28.4 gives 28 and a tens digit of 2. A
                    // value of 100 or more puts two characters, such as 10, into digit 7.
                    intTemp = (int)volt / 10;
                    sevenSegment7 = Convert.ToString(intTemp);
                    sevenSegment8 = Convert.ToString((int)((((decimal)volt / 10) - intTemp) * 10));
                }
                #endregion

                #region Clock
                if (mode == "clock")
                {
                    // Only changed fields are redrawn, by comparing each value with its *_ant
                    // copy.
                    if (hores != hores_ant)
                    {
                        // hores is a byte, so hores / 10 is integer division. For example, 14
                        // gives 1, and the decimal remainder step gives 4.
                        intTemp = hores / 10;
                        sevenSegment1 = Convert.ToString(intTemp);
                        sevenSegment2 = Convert.ToString((int)((((decimal)hores / 10) - intTemp) * 10));
                        hores_ant = hores;
                    }
                    if (minuts != minuts_ant)
                    {
                        intTemp = minuts / 10;
                        sevenSegment3 = Convert.ToString(intTemp);
                        sevenSegment4 = Convert.ToString((int)((((decimal)minuts / 10) - intTemp) * 10));
                        minuts_ant = minuts;
                    }
                    if (segons != segons_ant)
                    {
                        intTemp = segons / 10;
                        sevenSegment5 = Convert.ToString(intTemp);
                        sevenSegment6 = Convert.ToString((int)((((decimal)segons / 10) - intTemp) * 10));
                        segons_ant = segons;
                    }
                }
                #endregion

                #region Crono
                else if (mode == "crono_on")
                {
                    // One stopwatch second is counted for each change in the simulator seconds.
                    // Carries happen at 59, and hours roll back to 0 after 99.
                    if (segons != segons_ant)
                    {
                        // One stopwatch second is counted per call that sees the seconds value
                        // change, however far it moved since the last call.
                        crono_segons = crono_segons + 1;
                        if (crono_segons > 59)
                        {
                            crono_segons = 0;
                            crono_minuts = crono_minuts + 1;
                            if (crono_minuts > 59)
                            {
                                crono_minuts = 0;
                                crono_hores = crono_hores + 1;
                                if (crono_hores > 99)
                                {
                                    crono_hores = 0;
                                }
                                // The hour digits are redrawn only on a minute carry, and the
                                // minute digits only on a second carry; the seconds digits are
                                // redrawn on every tick.
                                intTemp = crono_hores / 10;
                                sevenSegment1 = Convert.ToString(intTemp);
                                sevenSegment2 = Convert.ToString((int)((((decimal)crono_hores / 10) - intTemp) * 10));
                                hores_ant = hores;
                            }
                            intTemp = crono_minuts / 10;
                            sevenSegment3 = Convert.ToString(intTemp);
                            sevenSegment4 = Convert.ToString((int)((((decimal)crono_minuts / 10) - intTemp) * 10));
                            minuts_ant = minuts;
                        }
                        intTemp = crono_segons / 10;
                        sevenSegment5 = Convert.ToString(intTemp);
                        sevenSegment6 = Convert.ToString((int)((((decimal)crono_segons / 10) - intTemp) * 10));
                        segons_ant = segons;
                    }
                }
                #endregion
            }
            else
            {
                // With the battery value not equal to 1, every digit, the letter and both dots are
                // hidden, but the digit strings and the stopwatch counts are kept.
                sevenSegment1Visible = false;
                sevenSegment2Visible = false;
                sevenSegment3Visible = false;
                sevenSegment4Visible = false;
                sevenSegment5Visible = false;
                sevenSegment6Visible = false;
                sevenSegment7Visible = false;
                sevenSegment8Visible = false;
                fTextVisible = false;
                puntsVisibles = false;
                sevenSegment9Visible = false;
                puntVisible = false;
            }
            // Stored on every call, whether the display is on or off, so a press handled while
            // dark is not handled again when power returns.
            botoCntrl_ant = botoCntrl;
            botoSel_ant = botoSel;
            botoVolts_ant = botoVolts;

            easing();
        }

        private static void easing()
        {
        }

        /// <summary>
        /// Returns fixed text and reads no state.
        /// </summary>
        public string test()
        {
            string Text = "Clock";
            return Text;
        }
    }
}
