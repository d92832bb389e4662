/*
 * Bridges cockpit hardware to a simulator: switch and encoder states become byte writes at numeric
 * offsets through VFReceiver.sendWrite, and simulator state is read back through PeltaFen.Read.
 * readConnectHub is meant to be polled so that cached fields (autopilot master, battery voltage,
 * flap setting, gear positions, flap detent step) stay current, because many writers consult them
 * before acting. doActions takes the current and previous input maps, acts on rising edges for
 * flap buttons, and re-sends level-based switch states on every pass. Trim, fuel-selector and
 * stand-by LED methods keep their own previous-state fields, and LED helpers drive I2C outputs
 * through TallaTec.I2CManager.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Timers;
using SolvoRio;
using SolvoRio.Network.v20;
using System.Media;
using System.Windows.Forms;

namespace VFCockpitSOLOGA
{
    /// <summary>
    /// Holds cached simulator state, per-control memories for edge and change detection, and shared
    /// scratch buffers that most write methods fill before calling VFReceiver.sendWrite.
    /// </summary>
    class Cockpit
    {
        //General Variables and initializations
        TallaTec.I2CManager I2C;
        /// <summary>
        /// Static and not assigned by the constructor, so it must be set elsewhere before startKey
        /// runs, or Start will throw a NullReferenceException.
        /// </summary>
        public static System.Timers.Timer timerKey5pos;
        string panel_type;
        int encIncMax = 50;
        int encDecMax = -50;

        //Trim
        int cmd_B737ADFRight = 0, cmd_B737ADFLeft = 0, B737VSMCP=0;
        int mem_enc237 = 0;
        /// <summary>
        /// One trim step out of a ±16383 range, so about 40 steps (16383 / 409 ≈ 40.06) move trim
        /// from centre to one stop.
        /// </summary>
        const int TRIM_STEP = 409;
        byte[] auxTemp;
        int mem_rudderTrimLeft = 0, mem_rudderTrimRight = 0, mem_aileronsTrimLeft = 0, mem_aileronsTrimRight = 0;
        /// <summary>
        /// Static, so rudder and aileron trim share this auto-repeat timer, and every Cockpit
        /// instance attaches its own Elapsed handler to it.
        /// </summary>
        public static System.Timers.Timer trimTimer = new System.Timers.Timer();
        /// <summary>
        /// Holds the timer's Enabled value from the last call in which a trim button was held. The
        /// repeat branch uses it to tell a timeout that occurred during a hold from a timer that
        /// was never started.
        /// </summary>
        bool mem_trimTimer = false;

        //Ignition
        int magnetos1 = 1, magnetos2 = 1, magnetos3 = 1;
        int APMasterSwitch = 0;

        //Gear
        int LGearNose = 0, LGearRight = 0, LGearLeft = 0;

        //Flaps
        int detenteFlapsIncrement = 0;

        //Electrical
        double batteryVoltage = 0, mem_batteryVoltage = 0;
        /// <summary>
        /// masterBatterySwitch gates the landing gear, flap and gear-LED methods. masterBat,
        /// masterALT_BAT and electricalSwitches all overwrite it.
        /// </summary>
        int masterBattery = 0, masterBatterySwitch = 0, stbyARMStatus = 0, stbyTestStatus = 0, mem_stbyTestStatus = 0, altGenSwitches = 0;

        //Flaps
        int flapsMin = 0, flapsMax = 255, flapsOffset = 0;
        /// <summary>
        /// lastFlapsPos is the raw lever value from the last flap write, and lastFlapsIndicator is
        /// the last offset-3040 value shown on the LEDs. Both suppress repeat writes.
        /// </summary>
        int lastFlapsPos = 0, lastFlapsIndicator = 0, flapsIndicatorOffset = 0;
        int flapsValueSet = 0;

        //Fuel selectors
        int mem_TankFuelSelector = 0;
        /// <summary>
        /// Times how long the fuel selector has read "no position" so that short gaps are not sent.
        /// Used only by tankFuelSelector.
        /// </summary>
        Stopwatch stopWatchFuelSelector = new Stopwatch();
        /// <summary>
        /// Debounce threshold in milliseconds. A zero selector reading must last longer than this
        /// before it is written.
        /// </summary>
        long DelayChangeFuelSelector = 1000;

        //Buffers
        byte[] aux1Byte = new byte[1];
        byte[] aux2Byte = new byte[2];
        byte[] aux4Byte = new byte[4];
        byte[] aux8Byte = new byte[8];

        //General
        string aircraftId = "Generic";
        /// <summary>
        /// Each flag is paired with its value from the previous SimChangeDetection call so that
        /// transitions can be detected.
        /// </summary>
        byte menuFlag = 0, mem_menuFlag = 0;
        ushort pauseFlag = 0, mem_pauseflag = 0;
        ushort aircraftChangeFlag = 0, mem_aircraftChangeFlag = 0;
        /// <summary>
        /// Latch set by SimChangeDetection. Nothing in this class clears it.
        /// </summary>
        bool SimChangeDetected = false;

        //Events
        ushort innerLed = 0;
        ushort middleLed = 0;
        ushort outerLed = 0;
        
        /// <summary>
        /// Attaches trimTimer_Tick to the shared static trim timer. Constructing a second Cockpit
        /// adds a second handler to the same timer.
        /// </summary>
        public Cockpit(TallaTec.ConfigurationFile config, TallaTec.I2CManager _I2C)
        {
            this.I2C = _I2C;
            trimTimer.Elapsed += new ElapsedEventHandler(trimTimer_Tick);
        }


        /// <summary>
        /// These are events to be processed constantly by the hub (generally global status)
        /// </summary>
        public void readConnectHub()
        {
            // These cached values feed other methods: APMasterSwitch blocks manual trim,
            // batteryVoltage gates gear and flaps, flapsValueSet is compared in
            // flapsAnalogPosition, and the gear fields drive setLandingGearLeds.
            PeltaFen.Read(1980, ref APMasterSwitch);
            PeltaFen.Read(10292, ref batteryVoltage);
            PeltaFen.Read(10268, ref masterBattery);
            PeltaFen.Read(3036, ref flapsValueSet);
            PeltaFen.Read(13157, ref menuFlag);
            PeltaFen.Read(612, ref pauseFlag);
            PeltaFen.Read(13052, ref aircraftChangeFlag);
            PeltaFen.Read(2988, ref innerLed);
            PeltaFen.Read(2990, ref middleLed);
            PeltaFen.Read(2992, ref outerLed);
            PeltaFen.Read(3052, ref LGearNose);
            PeltaFen.Read(3060, ref LGearLeft);
            PeltaFen.Read(3056, ref LGearRight);
            // Reads two raw bytes and joins them little-endian. For example, bytes {0x00, 0x08}
            // give 0x0800 = 2048, which flapsUp and flapsDw then use as their step. Until this
            // runs, the step is 0 and those buttons move nothing.
            var tempBuffer = PeltaFen.Read(15354, 2);
            detenteFlapsIncrement = tempBuffer[0] + (tempBuffer[1] << 8);
            // Runs after the flag reads so that it compares the values just fetched against those
            // from the previous poll.
            SimChangeDetection();
        }

        /// <summary>
        /// Latches SimChangeDetected when pause goes from non-zero to 0, when the aircraft-change
        /// counter increases, or when the menu flag goes from non-zero to 0. While the latch is
        /// set, the previous values are no longer updated.
        /// </summary>
        public void SimChangeDetection()
        {
            if (!this.SimChangeDetected)
            {
                if ((pauseFlag == 0) && (mem_pauseflag > 0)) this.SimChangeDetected = true;
                if (aircraftChangeFlag > mem_aircraftChangeFlag) this.SimChangeDetected = true;
                if ((menuFlag == 0) && (mem_menuFlag > 0)) this.SimChangeDetected = true;
                mem_pauseflag = pauseFlag;
                mem_aircraftChangeFlag = aircraftChangeFlag;
                mem_menuFlag = menuFlag;
            }
        }

        /// <summary>
        /// Each of these reads a 16-bit value at a fixed offset. The trim readers return signed
        /// values, which the trim methods use as the base for relative steps.
        /// </summary>
        public int readPSI()
        {
            ushort psi = 0;
            PeltaFen.Read(2234, ref psi);
            return psi;
        }

        public short readElevatorTrim()
        {
            short trimPos = 0;
            PeltaFen.Read(3008, ref trimPos);
            return trimPos;
        }
        
        public short readRudderTrim()
        {
            short trimPos = 0;
            PeltaFen.Read(3076, ref trimPos);
            return trimPos;
        }
        
        public short readAileronsTrim()
        {
            short trimPos = 0;
            PeltaFen.Read(3074, ref trimPos);
            return trimPos;
        }


        /// <summary>
        /// Both maps must have the same count, or nothing runs. Because the fixed switch keys below
        /// are read with the indexer, ioStatus must contain every one of them, otherwise
        /// KeyNotFoundException is thrown.
        /// </summary>
        public void doActions(Dictionary<int, int> ioStatus, Dictionary<int, int> mem_ioStatus)
        {
            //Read buttons
            if (ioStatus.Count == mem_ioStatus.Count)
            {
                Dictionary<int, int>.KeyCollection keys = ioStatus.Keys;
                foreach (int key in keys)
                {
                    if (mem_ioStatus.ContainsKey(key))
                    {
                        // Module is the key's high byte. For example, 1908 / 0x100 = 7, so the
                        // flap button keys pass this filter.
                        int module = key / 0x100;
                        if (module == 0x04 || module == 0x07)
                        {
                            if (mem_ioStatus[key] < ioStatus[key])
                            {

                                Debug.WriteLine(Convert.ToString(key, 16));
                            }
                            // Acts only on a rising value (for example 0 → 1), so a held flap
                            // button moves the flaps once per press instead of once per poll.
                            if (mem_ioStatus[key] < ioStatus[key])
                            {
                                switch (key)
                                {
                                    case 1908:
                                        flapsUp();
                                        break;
                                    case 1909:
                                        flapsDw();
                                        break;
                                }
                            }
                        }
                    }
                }


                //Master Bat Alt Standby
                masterBat(ioStatus[1810]);
                // From here on, switch states are level-based and re-sent on every call, whether
                // they changed or not.
                masterAvionics(ioStatus[1808]);
                // altGenSwitches becomes 1 if either alternator input (1809 or 1811) is on.
                if (ioStatus[1809] == 1 || ioStatus[1811] == 1)
                {
                    altGenSwitches = 1;
                }
                else
                {
                    altGenSwitches = 0;
                }

                // The engine type selects which start, fuel pump and cowl routines run. In the
                // turboprop branch, the alternator inputs double as the second argument of the
                // start methods, and prime inputs are replaced by 0.
                if (VFCockpit.AircraftEngine == VFCockpit.AircraftType.Turboprop)
                {
                    //Turboprop Engine Controlling
                    turboPropStartEngine1(ioStatus[1812], ioStatus[1809]);
                    turboPropStartEngine2(ioStatus[1814], ioStatus[1811]);
                    turboPropIgnitionSwitch1(ioStatus[1813]);
                    turboPropIgnitionSwitch2(ioStatus[1815]);

                    lights(ioStatus[1872], ioStatus[1873], ioStatus[1874], ioStatus[1875], ioStatus[1876], ioStatus[1877]);
                    pitotHeat(ioStatus[1878]);
                    propDeice(ioStatus[1879]);
                    fuelPumpLeft(ioStatus[1904], 0);
                    fuelPumpRight(ioStatus[1905], 0);
                    fuelValveLeft(1);
                    fuelValveRight(1);
                    propSync(ioStatus[1906]);
                    AutofeatherArm(ioStatus[1910]);
                    EfisPower(ioStatus[1911]);
                }
                else
                {
                    //Turbojet & Avanti Engine Controlling
                    startEngine1(ioStatus[1812], ioStatus[1813], ioStatus[1843]);
                    // In this branch, keys 1910 and 1911 feed the cowl flaps instead of
                    // autofeather and EFIS power.
                    startEngine2(ioStatus[1814], ioStatus[1815], ioStatus[1844]);
                    alternators(ioStatus[1809], ioStatus[1811]);

                    lights(ioStatus[1872], ioStatus[1873], ioStatus[1874], ioStatus[1875], ioStatus[1876], ioStatus[1877]);
                    pitotHeat(ioStatus[1878]);
                    fuelValveLeft(1);
                    fuelValveRight(1);
                    propDeice(ioStatus[1879]);
                    propSync(ioStatus[1906]);

                    LeftCowlFlapSwitch(ioStatus[1910]);
                    RightCowlFlapSwitch(ioStatus[1911]);
                    fuelPumpLeft(ioStatus[1904], ioStatus[1845]);
                    fuelPumpRight(ioStatus[1905], ioStatus[1846]);
                }
                // Parking brake and landing gear are written for both engine types. The gear write
                // happens only when battery voltage and the master switch allow it.
                parkingBrake(ioStatus[1847]);
                landingGear(ioStatus[1907]);
            }

         }

        private void AutofeatherArm(int status)
        {
            aux4Byte[0] = (byte)status;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(9272, aux4Byte);
        }

        /// <summary>
        /// Clamps the vertical-speed counter to 60 and, even at the limit, sends command 2 to
        /// 0x7370 followed by the value as a little-endian Int16 at 0x7371.
        /// </summary>
        private void B737_VS_UP()
        {
            B737VSMCP = B737VSMCP + 1;
            if (B737VSMCP > 60) B737VSMCP = 60;
            VFReceiver.sendWrite(0x7370, new byte[] { 2 });
            aux2Byte = BitConverter.GetBytes((Int16)B737VSMCP);
            VFReceiver.sendWrite(0x7371, aux2Byte);
        }
        
        /// <summary>
        /// Same as B737_VS_UP but decrements, with a floor of -79.
        /// </summary>
        private void B737_VS_DN()
        {
            B737VSMCP = B737VSMCP - 1;
            if (B737VSMCP < -79) B737VSMCP = -79;
            VFReceiver.sendWrite(0x7370, new byte[] { 2 });
            aux2Byte = BitConverter.GetBytes((Int16)B737VSMCP);
            VFReceiver.sendWrite(0x7371, aux2Byte);
        }

        private void EfisPower(int status)
        {
            aux2Byte[0] = (byte)status;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(3674, aux2Byte);
        }

        public void fuelSelectorMultiEngine(int leftOFF, int leftCross, int rightOff, int rightCross)
        {

        }

        /// <summary>
        /// Maps the two-position selector to command 37 (neither), 38 (ADF) or 39 (VOR). If both
        /// are set, the value stays 37. A command is sent only when it differs from the last one
        /// sent, and since the memory starts at 0 the first call always sends.
        /// </summary>
        public void B737_ADF_VOR_Left(int adf, int vor)
        {
            int netCmd = 37;
            if (adf == 0 && vor == 0) netCmd = 37; else
            if (adf == 1 && vor == 0) netCmd = 38; else
            if (adf == 0 && vor == 1) netCmd = 39;
            if (netCmd != cmd_B737ADFLeft)
            {
                VFReceiver.sendWrite(0x7370, new byte[] { (byte)netCmd });
                cmd_B737ADFLeft = netCmd;
            }
        }

        /// <summary>
        /// Mirror of the left selector using commands 40–42 and its own memory.
        /// </summary>
        public void B737_ADF_VOR_Right(int adf, int vor)
        {
            int netCmd = 40;
            if (adf == 0 && vor == 0) netCmd = 40; else
            if (adf == 1 && vor == 0) netCmd = 41; else
            if (adf == 0 && vor == 1) netCmd = 42;
            if (netCmd != cmd_B737ADFRight)
            {
                VFReceiver.sendWrite(0x7370, new byte[] { (byte)netCmd });
                cmd_B737ADFRight = netCmd;
            }
        }

        /// <summary>
        /// Each later check overrides an earlier one, so the highest active detent wins. For
        /// example, pos25 and pos50 both at 1 give 10590, and the armed position gives 75 * 64 =
        /// 4800. The value is sent as a 4-byte integer.
        /// </summary>
        public void speedBrake(int pos0, int posArm, int pos25, int pos50, int pos75, int posMax) {
            Int32 auxInt32Temp = 0;
            if (pos0 == 1) auxInt32Temp = 0;
            if (posArm == 1) auxInt32Temp = 75 * 64;
            if (pos25 == 1) auxInt32Temp = 7695;
            if (pos50 == 1) auxInt32Temp = 10590;
            if (pos75 == 1) auxInt32Temp = 13485;
            if (posMax == 1) auxInt32Temp = 16383;
            // With no detent other than pos0 active, the output is forced to 0.
            if (posArm == 0 && pos25 == 0 && pos50 == 0 && pos75 == 0 && posMax == 0) auxInt32Temp = 0;
            aux4Byte = BitConverter.GetBytes(auxInt32Temp);
            VFReceiver.sendWrite(3024, aux4Byte);
        }

        public void turboFanHydraulicSwitches(int hydrLeft, int hydrRight)
        {
            // Packs the two switches into bits 0 and 1. For example, left on and right off give 1,
            // and both on give 3.
            int switchPos = hydrLeft + (hydrRight * 2);

            VFReceiver.sendWrite(13342, new byte[] { (byte)switchPos });
        }

        public void turboFanStartEngine1(int magnetoLeft, int altLeft)
        {
            turboPropStartEngine1(magnetoLeft, altLeft);
        }

        public void turboFanStartEngine2(int magnetoLeft, int altRight)
        {
            turboPropStartEngine2(magnetoLeft, altRight);
        }

        /// <summary>
        /// Magneto on gives 1 whatever the second input is, magneto off with the second input on
        /// gives 2, and both off give 0. The result is sent as 2 bytes.
        /// </summary>
        public void turboPropStartEngine1(int magnetoLeft, int altLeft)
        {
            int optionvar = 0;

            if (magnetoLeft == 0 && altLeft == 0) optionvar = 0;
            if (magnetoLeft == 0 && altLeft == 1) optionvar = 2;
            if (magnetoLeft == 1 && altLeft == 0) optionvar = 1;
            if (magnetoLeft == 1 && altLeft == 1) optionvar = 1;

            aux2Byte[0] = (byte)optionvar;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2194, aux2Byte);
            
        }

        public void turboPropStartEngine2(int magnetoLeft, int altRight)
        {

            int optionvar = 0;

            if (magnetoLeft == 0 && altRight == 0) optionvar = 0;
            if (magnetoLeft == 0 && altRight == 1) optionvar = 2;
            if (magnetoLeft == 1 && altRight == 0) optionvar = 1;
            if (magnetoLeft == 1 && altRight == 1) optionvar = 1;

            aux2Byte[0] = (byte)optionvar;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2346, aux2Byte);

        }

        /// <summary>
        /// Both ignition switch methods send the status as the low byte of a 4-byte little-endian
        /// value with the upper bytes zeroed.
        /// </summary>
        public void turboPropIgnitionSwitch1(int status)
        {

            aux4Byte[0] = (byte)status;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(8332, aux4Byte);
        
        }

        public void turboPropIgnitionSwitch2(int status)
        {

            aux4Byte[0] = (byte)status;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(8588, aux4Byte);
        
        }

        public void wingAntiIce(int status)
        {
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(13181, aux1Byte);
        }

        public void fuelValveLeft(int status)
        {
            aux4Byte[0] = (byte)status;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(13712, aux4Byte);
        }

        public void fuelValveRight(int status)
        {
            aux4Byte[0] = (byte)status;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(13716, aux4Byte);
        }

        /// <summary>
        /// Blocked while APMasterSwitch is non-zero. It reads current trim, subtracts 409 per
        /// encoder count, clamps to ±16383 and writes an Int16. For example, position 1000 with
        /// diff 2 becomes 1000 − 818 = 182.
        /// </summary>
        public void elevatorTrimEncoder(int diff)
        {
            if (APMasterSwitch == 0)
            {
                int pos = this.readElevatorTrim();
                pos -= TRIM_STEP * diff;
                if (pos > 16383) pos = 16383;
                if (pos < -16383) pos = -16383;
                aux2Byte = BitConverter.GetBytes((Int16)pos);
                VFReceiver.sendWrite(3008, aux2Byte);
            }
        }

        public void rudderTrimEncoder(int diff)
        {
            if (APMasterSwitch == 0)
            {
                int pos = this.readRudderTrim();
                pos -= TRIM_STEP * diff;
                if (pos > 16383) pos = 16383;
                if (pos < -16383) pos = -16383;
                aux2Byte = BitConverter.GetBytes((Int16)pos);
                VFReceiver.sendWrite(3076, aux2Byte);
            }
        }

        /// <summary>
        /// Blocked while APMasterSwitch is non-zero. A fresh press (0 → 1) steps trim once and
        /// starts the repeat timer. While the button stays held, another step happens only after
        /// trimTimer_Tick has disabled the timer, and each such step re-arms it.
        /// </summary>
        public void rudderTrim(int leftSide, int rightSide)
        {
            if (APMasterSwitch == 0)
            {
                // The left button moves trim toward negative values and the right button toward
                // positive values. Each step is clamped to ±16383.
                if (leftSide == 1 && mem_rudderTrimLeft == 0)
                {
                    int temp = this.readRudderTrim();
                    temp -= TRIM_STEP;
                    if (temp > 16383) temp = 16383;
                    if (temp < -16383) temp = -16383;
                    aux2Byte = BitConverter.GetBytes((Int16)temp);
                    VFReceiver.sendWrite(3076, aux2Byte);
                    trimTimer.Enabled = true;
                }

                if (rightSide == 1 && mem_rudderTrimRight == 0)
                {
                    int temp = this.readRudderTrim();
                    temp += TRIM_STEP;
                    if (temp > 16383) temp = 16383;
                    if (temp < -16383) temp = -16383;
                    aux2Byte = BitConverter.GetBytes((Int16)temp);
                    VFReceiver.sendWrite(3076, aux2Byte);
                    trimTimer.Enabled = true;
                }

                // Repeat path for a held button. It needs the timer to have expired (Enabled is
                // false) and to have been running when last recorded (mem_trimTimer true), so a
                // hold that never armed the timer does not repeat.
                if (trimTimer.Enabled == false && mem_trimTimer == true)
                {
                    if (leftSide == 1 && mem_rudderTrimLeft == 1)
                    {
                        int temp = this.readRudderTrim();
                        temp -= TRIM_STEP;
                        if (temp > 16383) temp = 16383;
                        if (temp < -16383) temp = -16383;
                        aux2Byte = BitConverter.GetBytes((Int16)temp);
                        VFReceiver.sendWrite(3076, aux2Byte);
                        trimTimer.Enabled = true;
                    }

                    if (rightSide == 1 && mem_rudderTrimRight == 1)
                    {
                        int temp = this.readRudderTrim();
                        temp += TRIM_STEP;
                        if (temp > 16383) temp = 16383;
                        if (temp < -16383) temp = -16383;
                        aux2Byte = BitConverter.GetBytes((Int16)temp);
                        VFReceiver.sendWrite(3076, aux2Byte);
                        trimTimer.Enabled = true;
                    }
                }

                mem_rudderTrimLeft = leftSide;
                mem_rudderTrimRight = rightSide;
                // The timer state is recorded only while a button is held. After release,
                // mem_trimTimer keeps its last held value until the next press.
                if (leftSide == 1 || rightSide == 1) mem_trimTimer = trimTimer.Enabled;
            }
        }

        /// <summary>
        /// Same press-then-repeat logic as rudderTrim, applied to aileron trim at offset 3074, and
        /// sharing the same timer and mem_trimTimer.
        /// </summary>
        public void aileronsTrim(int leftSide, int rightSide)
        {
            if (APMasterSwitch == 0)
            {
                if (leftSide == 1 && mem_aileronsTrimLeft == 0)
                {
                    int temp = this.readAileronsTrim();
                    temp -= TRIM_STEP;
                    if (temp > 16383) temp = 16383;
                    if (temp < -16383) temp = -16383;
                    aux2Byte = BitConverter.GetBytes((Int16)temp);
                    VFReceiver.sendWrite(3074, aux2Byte);
                    trimTimer.Enabled = true;
                }

                if (rightSide == 1 && mem_aileronsTrimRight == 0)
                {
                    int temp = this.readAileronsTrim();
                    temp += TRIM_STEP;
                    if (temp > 16383) temp = 16383;
                    if (temp < -16383) temp = -16383;
                    aux2Byte = BitConverter.GetBytes((Int16)temp);
                    VFReceiver.sendWrite(3074, aux2Byte);
                    trimTimer.Enabled = true;
                }

                if (trimTimer.Enabled == false && mem_trimTimer == true)
                {
                    if (leftSide == 1 && mem_aileronsTrimLeft == 1)
                    {
                        int temp = this.readAileronsTrim();
                        temp -= TRIM_STEP;
                        if (temp > 16383) temp = 16383;
                        if (temp < -16383) temp = -16383;
                        aux2Byte = BitConverter.GetBytes((Int16)temp);
                        VFReceiver.sendWrite(3074, aux2Byte);
                        trimTimer.Enabled = true;
                    }

                    if (rightSide == 1 && mem_aileronsTrimRight == 1)
                    {
                        int temp = this.readAileronsTrim();
                        temp += TRIM_STEP;
                        if (temp > 16383) temp = 16383;
                        if (temp < -16383) temp = -16383;
                        aux2Byte = BitConverter.GetBytes((Int16)temp);
                        VFReceiver.sendWrite(3074, aux2Byte);
                        trimTimer.Enabled = true;
                    }
                }

                mem_aileronsTrimLeft = leftSide;
                mem_aileronsTrimRight = rightSide;
                if (leftSide == 1 || rightSide == 1) mem_trimTimer = trimTimer.Enabled;
            }

        }

        /// <summary>
        /// Disabling the timer is what allows the next trim repeat. With System.Timers.Timer and no
        /// synchronizing object, this handler runs on a thread-pool thread.
        /// </summary>
        void trimTimer_Tick(object sender, ElapsedEventArgs e)
        {
            trimTimer.Enabled = false;
        }

        /// <summary>
        /// Reads the current flap setting, moves it one detent step toward 0 and clamps at 0, then
        /// sends the low 2 bytes. For example, 4096 with a step of 2048 becomes 2048.
        /// </summary>
        public void flapsUp()
        {
            Int32 temp = 0;
            PeltaFen.Read(3036, ref temp);
            temp -= detenteFlapsIncrement;
            if (temp < 0) temp = 0;
            auxTemp = BitConverter.GetBytes(temp);
            aux2Byte[0] = auxTemp[0];
            aux2Byte[1] = auxTemp[1];
            VFReceiver.sendWrite(3036, aux2Byte);
        }

        /// <summary>
        /// Moves one detent step toward 16383 and clamps there. For example, 15000 with a step of
        /// 2048 gives 17048, which is clamped to 16383.
        /// </summary>
        public void flapsDw()
        {
            Int32 temp = 0;
            PeltaFen.Read(3036, ref temp);
            temp += detenteFlapsIncrement;
            if (temp > 16383) temp = 16383;
            auxTemp = BitConverter.GetBytes(temp);
            aux2Byte[0] = auxTemp[0];
            aux2Byte[1] = auxTemp[1];
            VFReceiver.sendWrite(3036, new byte[] { aux2Byte[0], aux2Byte[1] });
        }

        public void pitotHeat(int status)
        {
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(668, aux1Byte);
        }
        public void altStaticAir(int status)
        {
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(667, aux1Byte);
        }

        /// <summary>
        /// Writes only when battery voltage is at least 17 and the master battery switch is 1.
        /// Status 1 becomes 16383 and 0 stays 0, and the value is sent as 4 bytes in the machine's
        /// byte order.
        /// </summary>
        public void landingGear(int status)
        {
            if (this.batteryVoltage >= 17 && this.masterBatterySwitch == 1)
            {
                status = status * 16383;
                auxTemp = BitConverter.GetBytes(status);
                aux4Byte[0] = auxTemp[0];
                aux4Byte[1] = auxTemp[1];
                aux4Byte[2] = auxTemp[2];
                aux4Byte[3] = auxTemp[3];
                VFReceiver.sendWrite(3048, aux4Byte);
            }
        }

        /// <summary>
        /// Builds a bit mask with nav = 1, beacon = 2, landing = 4, taxi = 8, strobe = 16 and
        /// recognition = 64, and sends the low 2 bytes. For example, nav plus beacon give 3.
        /// </summary>
        public void lights(int bcn, int land, int taxi, int nav, int strobe, int recogn)
        {
            bcn = bcn * 2;
            land = land * 4;
            taxi = taxi * 8;
            strobe = strobe * 16;
            recogn = recogn * 64;
            int lights = nav + bcn + land + taxi + strobe + recogn;
            auxTemp = BitConverter.GetBytes(lights);
            aux2Byte[0] = auxTemp[0];
            aux2Byte[1] = auxTemp[1];
            VFReceiver.sendWrite(3340, aux2Byte);
        }

        /// <summary>
        /// Uses a different bit layout: strobe = 2, beacon = 4, landing = 8, nav = 16, recognition
        /// = 64 and taxi = 256. For example, nav plus taxi give 272, which is sent as bytes 0x10,
        /// 0x01.
        /// </summary>
        public void turboFanLights(int bcn, int land, int taxi, int nav, int strobe, int recogn)
        {
            nav = nav * 16;
            bcn = bcn * 4;
            land = land * 8;
            taxi = taxi * 256;
            strobe = strobe * 2;
            recogn = recogn * 64;
            int lights = nav + bcn + land + taxi + strobe + recogn;
            auxTemp = BitConverter.GetBytes(lights);
            aux2Byte[0] = auxTemp[0];
            aux2Byte[1] = auxTemp[1];
            VFReceiver.sendWrite(3340, aux2Byte);
        }

        /// <summary>
        /// Status 1 is scaled to 32767 (bytes 0xFF, 0x7F), and 0 stays 0.
        /// </summary>
        public void parkingBrake(int status)
        {
            status = status * 32767;
            auxTemp = BitConverter.GetBytes(status);
            aux2Byte[0] = auxTemp[0];
            aux2Byte[1] = auxTemp[1];
            VFReceiver.sendWrite(3016, aux2Byte);
        }

        public void propSync(int status)
        {
            aux4Byte[0] = (byte)status;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(11976, aux4Byte);
        }

        public void propDeice(int status)
        {
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(13180, aux1Byte);
        }

        public void fuelPump(int status)
        {
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(12548, aux1Byte);
        }

        /// <summary>
        /// Only 0 and 1 produce a write. Any other status leaves the avionics state untouched.
        /// </summary>
        public void masterAvionics(int status)
        {
            if (status == 0)
            {
                aux4Byte[0] = 0;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(11904, aux4Byte);
            }
            else if (status == 1)
            {
                aux4Byte[0] = 1;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(11904, aux4Byte);
            }
        }

        /// <summary>
        /// Bit 0 of the output is true when every gear leg reads exactly 0 or 16383. Bits 1–3 are
        /// true for each of nose, left and right when that leg is not at 16383, and bits 4–7 are
        /// always true.
        /// </summary>
        public void setLandingGearLeds(TallaTec.I2CManager I2C, int address)
        {
            bool gearNotInTransit = false;
            bool gearNoseNotDown = false;
            bool gearLeftNotDown = false;
            bool gearRightNotDown = false;
            // Example: nose at 8000 and both mains at 16383 make gearNotInTransit false and
            // gearNoseNotDown true, while the main-gear bits stay false.
            if ((this.LGearNose == 0 || this.LGearNose == 16383) && (this.LGearLeft == 0 || this.LGearLeft == 16383) && (this.LGearRight == 0 || this.LGearRight == 16383))
            { gearNotInTransit = true; } else gearNotInTransit = false;
            if (this.LGearNose == 16383) gearNoseNotDown = false; else gearNoseNotDown = true;
            if (this.LGearLeft == 16383) gearLeftNotDown = false; else gearLeftNotDown = true;
            if (this.LGearRight == 16383) gearRightNotDown = false; else gearRightNotDown = true;
            try
            {
                if ((this.batteryVoltage >= 17) && this.masterBatterySwitch == 1)
                {
                    // Under the same voltage and master-switch gate as the gear write, the
                    // computed pattern is sent. Otherwise 0xFF is written. Any exception from the
                    // I2C send is swallowed.
                    BitArray outbits = new BitArray(new bool[] { gearNotInTransit, gearNoseNotDown, gearLeftNotDown, gearRightNotDown, true, true, true, true });
                    TallaTec.I2CWriteCommand ledcmd = new TallaTec.I2CWriteCommand(address, new int[] { TallaTec.I2CManager.getIntFromBitArray(outbits) });
                    I2C.sendI2CWriteCommand(ledcmd);
                }
                else
                {
                    TallaTec.I2CWriteCommand ledcmd = new TallaTec.I2CWriteCommand(address, new int[] { 0xFF });
                    I2C.sendI2CWriteCommand(ledcmd);
                }
            }
            catch { }
        }

        
        /// <summary>
        /// The I2C target is address / 16 using integer division, so for example 0x270 targets
        /// 0x27. The method writes 247 when enabled and 0xFF otherwise, and these two values differ
        /// only in bit 3.
        /// </summary>
        public void setHorometer(TallaTec.I2CManager I2C, Boolean enabled, int address)
        {
            int horometer_num = 255-8;
            try
            {
                if (enabled)
                {
                    TallaTec.I2CWriteCommand ledcmd = new TallaTec.I2CWriteCommand(address/16, new int[] { horometer_num });
                    I2C.sendI2CWriteCommand(ledcmd);
                }
                else
                {
                    TallaTec.I2CWriteCommand ledcmd = new TallaTec.I2CWriteCommand(address/16, new int[] { 0xFF });
                    I2C.sendI2CWriteCommand(ledcmd);
                }
            }
            catch { }
        }


        #region Clock

        public void controlClock(int status)
        {
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(20493, aux1Byte);
        }
        public void selectClock(int status)
        {
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(20492, aux1Byte);
        }
        public void oatVoltsClock(int status)
        {
            Debug.WriteLine(status);
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(20491, aux1Byte);
        }

        #endregion

        #region GPS

        /// <summary>
        /// nav and gps write 0 and 1 respectively to the same one-byte offset, so whichever is
        /// called last sets the state.
        /// </summary>
        public void nav()
        {
            this.aux1Byte[0] = 0;
            VFReceiver.sendWrite(4908, this.aux1Byte);
        }
        public void gps()
        {
            this.aux1Byte[0] = 1;
            VFReceiver.sendWrite(4908, this.aux1Byte);
        }

        #endregion

        #region Flaps

        /// <summary>
        /// Scales the raw lever reading linearly from flapsMin..flapsMax onto 0..16383 and adds
        /// flapsOffset. For example, 128 × (16383 / 255 ≈ 64.247) ≈ 8223.6, which truncates to
        /// 8223.
        /// </summary>
        public void flapsAnalogPosition(int flapsPos, Boolean forcePos = false)
        {
            int range = flapsMax - flapsMin;
            double scale = 16383d / range;
            int newFlapsRange = (int)(((double)flapsPos - flapsMin) * scale + flapsOffset);
            if (newFlapsRange < 0) newFlapsRange = 0;
            else if (newFlapsRange > 16383) newFlapsRange = 16383;

            if (batteryVoltage >= 17 && masterBatterySwitch == 1)
            {
                // Under the voltage and master gate, a write happens when the lever has moved more
                // than 4 raw counts since the last write, when forced, or when the scaled value
                // differs from the flap setting last read in readConnectHub.
                if (((flapsPos - lastFlapsPos) > 4 || (flapsPos - lastFlapsPos) < -4) || forcePos || (newFlapsRange != flapsValueSet))
                {
                    auxTemp = BitConverter.GetBytes(newFlapsRange);
                    aux2Byte[0] = auxTemp[0];
                    aux2Byte[1] = auxTemp[1];
                    VFReceiver.sendWrite(3036, aux2Byte);
                    lastFlapsPos = flapsPos;
                }
            }
        }

        /// <summary>
        /// Reads the flap position and clears exactly one of 13 LED bits across two output bytes,
        /// in bands about 1260 wide. Both bytes are sent only when the value has changed or
        /// forcePos is set.
        /// </summary>
        public void flapsIndicator(TallaTec.I2CManager I2C, int address, Boolean forcePos = false)
        {
            int flapsPos = 0;
            BitArray outBus1bits = new BitArray(new bool[] { true, true, true, true, true, true, true, true });
            BitArray outBus2bits = new BitArray(new bool[] { true, true, true, true, true, true, true, true });
            PeltaFen.Read(3040, ref flapsPos);

            if (this.lastFlapsIndicator != flapsPos || forcePos)
            {
                // Example: 6000 falls in the 5041–6301 band, so outBus1bits[4] is cleared while
                // every other bit stays true.
                if (flapsPos <= 1260) outBus1bits[0] = false;
                else if ((flapsPos > 1260) && (flapsPos <= 2520)) outBus1bits[1] = false;
                else if ((flapsPos > 2520) && (flapsPos <= 3780)) outBus1bits[2] = false;
                else if ((flapsPos > 3780) && (flapsPos <= 5041)) outBus1bits[3] = false;
                else if ((flapsPos > 5041) && (flapsPos <= 6301)) outBus1bits[4] = false;
                else if ((flapsPos > 6301) && (flapsPos <= 7561)) outBus1bits[5] = false;
                else if ((flapsPos > 7561) && (flapsPos <= 8821)) outBus1bits[6] = false;
                else if ((flapsPos > 8821) && (flapsPos <= 10081)) outBus1bits[7] = false;
                else if ((flapsPos > 10081) && (flapsPos <= 11342)) outBus2bits[0] = false;
                else if ((flapsPos > 11342) && (flapsPos <= 12602)) outBus2bits[1] = false;
                else if ((flapsPos > 12602) && (flapsPos <= 13862)) outBus2bits[2] = false;
                else if ((flapsPos > 13862) && (flapsPos <= 15122)) outBus2bits[3] = false;
                else if ((flapsPos > 15122)) outBus2bits[4] = false;
                try
                {
                    TallaTec.I2CWriteCommand ledcmd = new TallaTec.I2CWriteCommand(address, new int[] { TallaTec.I2CManager.getIntFromBitArray(outBus1bits), TallaTec.I2CManager.getIntFromBitArray(outBus2bits) });
                    I2C.sendI2CWriteCommand(ledcmd);
                }
                catch { }
                // Updated even if the I2C send threw, so a failed write is not retried until the
                // flap value changes or forcePos is used.
                this.lastFlapsIndicator = flapsPos;
            }
        }
        #endregion


        /// <summary>
        /// Stores the three magneto inputs in fields and starts the static key timer. The code that
        /// consumes these fields is expected to run from that timer.
        /// </summary>
        public void startKey(int m1, int m2, int m3)
        {
            magnetos1 = m1;
            magnetos2 = m2;
            magnetos3 = m3;
            Cockpit.timerKey5pos.Start();
        }

        /// <summary>
        /// masterBatterySwitch caches the bat input. bat is written to offset 10268 as 4 bytes, and
        /// 1 is written to offset 12545 only when alt and bat are both 1. For example, alt = 1 with
        /// bat = 0 writes zero to both.
        /// </summary>
        public void masterALT_BAT(int alt, int bat)
        {
            this.masterBatterySwitch = bat;
            if (alt == 0 && bat == 0)
            {
                aux4Byte[0] = 0;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(10268, aux4Byte);
                aux1Byte[0] = 0;
                VFReceiver.sendWrite(12545, aux1Byte);

            }
            if (alt == 1 && bat == 0)
            {
                aux4Byte[0] = 0;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(10268, aux4Byte);
                aux1Byte[0] = 0;
                VFReceiver.sendWrite(12545, aux1Byte);
            }
            if (alt == 0 && bat == 1)
            {
                aux4Byte[0] = 1;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(10268, aux4Byte);
                aux1Byte[0] = 0;
                VFReceiver.sendWrite(12545, aux1Byte);
            }
            if (alt == 1 && bat == 1)
            {
                aux4Byte[0] = 1;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(10268, aux4Byte);
                aux1Byte[0] = 1;
                VFReceiver.sendWrite(12545, aux1Byte);
            }
        }

        public void carburetorHeat(int status)
        {
            aux2Byte[0] = (byte)status;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2226, aux2Byte);
        }

        public void electricalSwitches(int stbARM, int masterAlt, int masterBat, int avionicsBus1, int avionicsBus2)
        {
            int masterBatTemp = masterBat;
            // Standby ARM powers the battery bus even with the master battery off. The cached
            // masterBatterySwitch is set back to the real switch afterwards, since it gates gear
            // and flaps.
            if (stbARM == 1) masterBatTemp = 1;
            this.masterALT_BAT(masterAlt, masterBatTemp);
            this.masterBatterySwitch = masterBat;
            // Avionics come on only when both bus switches are on and the real master battery is
            // on. The standby ARM override used above does not count here.
            if (avionicsBus1 == 1 && avionicsBus2 == 1 && masterBat == 1)
            {
                aux4Byte[0] = 1;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(11904, aux4Byte);
            }
            else
            {
                aux4Byte[0] = 0;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(11904, aux4Byte);
            }

        }

        /// <summary>
        /// The parameter shadows the field of the same name. The voltage is remembered only while
        /// standby ARM is off.
        /// </summary>
        public void saveBatteryLevel(double voltage, int stbyARMStatus)
        {
            if (stbyARMStatus == 0) this.mem_batteryVoltage = voltage;
        }

        /// <summary>
        /// Writes only when the value differs from the last one recorded. Test on sends 0xFE and
        /// off sends 0xFF, to the I2C address address / 16. The memory is updated even if the send
        /// throws.
        /// </summary>
        public void setStbyLedTest(TallaTec.I2CManager I2C, int address, int value)
        {
            if (value != this.mem_stbyTestStatus)
            {
                int ledDec;
                if (value == 1)
                {
                    ledDec = 0xFF-1;
                }
                else
                {
                    ledDec=0xFF;
                }

                try
                {
                    TallaTec.I2CWriteCommand ledcmd = new TallaTec.I2CWriteCommand(address/16, new int[] { ledDec });
                    I2C.sendI2CWriteCommand(ledcmd);
                }
                catch { }
                mem_stbyTestStatus = value;
            }
        }

        /// <summary>
        /// Maps the switches to 2 = left, 1 = both, 3 = right and 0 = none, with priority in that
        /// order, and sends the position as 2 bytes.
        /// </summary>
        public void tankFuelSelector(int left, int both, int right)
        {
            int currentPos = 0;
            if (left == 1) currentPos = 2;
            else if (both == 1) currentPos = 1;
            else if (right == 1) currentPos = 3;
            else currentPos=0;

            // A fall to 0 from a real position is delayed. The first zero reading starts the
            // stopwatch, and the 0 is sent only on a call made after more than 1000 ms of
            // continuous zero readings. A zero lasting 300 ms, for example, is never sent.
            if (currentPos==0 && this.mem_TankFuelSelector!=0)
            {
                if (!stopWatchFuelSelector.IsRunning) stopWatchFuelSelector.Start();
                else
                {
                    if (stopWatchFuelSelector.ElapsedMilliseconds > DelayChangeFuelSelector)
                    {
                        stopWatchFuelSelector.Reset();
                        this.mem_TankFuelSelector = currentPos;
                        aux2Byte[0] = (byte)currentPos;
                        aux2Byte[1] = 0;
                        VFReceiver.sendWrite(2808, aux2Byte);
                    }
                }
            }
            else
            {
                // Any non-zero position resets the timer and is sent on every call. A zero reading
                // while the remembered position is already 0 also lands here and is sent at once.
                stopWatchFuelSelector.Reset();
                this.mem_TankFuelSelector = currentPos;
                aux2Byte[0] = (byte)currentPos;
                aux2Byte[1] = 0;
                VFReceiver.sendWrite(2808, aux2Byte);
            }
                
        }

        /// <summary>
        /// The value is sent as an 8-byte double: 0.5 when neither switch is on, 0.0 for close and
        /// 1.0 for open. Open is checked last, so it wins when both are set.
        /// </summary>
        public void cowlFlap(int open, int close)
        {
            double value = 0.5f;
            if (open == 0 && close == 0) value = 0.5f;
            if (close == 1) value = 0.0f;
            if (open == 1) value = 1.0f;

            VFReceiver.sendWrite(14320, BitConverter.GetBytes(value));
        }
        
        /// <summary>
        /// Besides sending the switch, this updates masterBatterySwitch, which gates later gear,
        /// gear-LED and flap writes.
        /// </summary>
        public void masterBat(int status)
        {
            this.masterBatterySwitch = status;
            aux1Byte[0] = (byte)status;
            VFReceiver.sendWrite(12546, aux1Byte);

        }
        /// <summary>
        /// The left alternator is sent as 1 byte to offset 12545, and the right as 4 bytes to
        /// offset 15032.
        /// </summary>
        public void alternators(int altLeft, int altRight)
        {
            aux1Byte[0] = (byte)altLeft;
            VFReceiver.sendWrite(12545, aux1Byte);
            aux4Byte[0] = (byte)altRight;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(15032, aux4Byte);
        }
        /// <summary>
        /// Encodes the magnetos as 0 (off), 1 (right only), 2 (left only) or 3 (both). The start
        /// input overrides these to 4. For example, left on with start on sends 4.
        /// </summary>
        public void startEngine1(int magnetoLeft, int magnetoRight, int start)
        {
            int optionvar = 0;
            if (magnetoLeft == 0 && magnetoRight == 0) optionvar = 0;
            if (magnetoLeft == 0 && magnetoRight == 1) optionvar = 1;
            if (magnetoLeft == 1 && magnetoRight == 0) optionvar = 2;
            if (magnetoLeft == 1 && magnetoRight == 1) optionvar = 3;            
            if (start == 1) optionvar = 4;

            aux2Byte[0] = (byte)optionvar;            
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2194, aux2Byte);
            
        }

        public void startEngine2(int magnetoLeft, int magnetoRight, int start)
        {

            int optionvar = 0;

            if (magnetoLeft == 0 && magnetoRight == 0) optionvar = 0;
            if (magnetoLeft == 0 && magnetoRight == 1) optionvar = 1;
            if (magnetoLeft == 1 && magnetoRight == 0) optionvar = 2;
            if (magnetoLeft == 1 && magnetoRight == 1) optionvar = 3;
            if (start == 1) optionvar = 4;

            aux2Byte[0] = (byte)optionvar;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2346, aux2Byte);
            
        }

        /// <summary>
        /// Only magnetoLeft affects the result here (0 or 3), with start giving 4. DA42StartEngine2
        /// reads only magnetoRight.
        /// </summary>
        public void DA42StartEngine1(int magnetoLeft, int magnetoRight, int start)
        {
            int optionvar = 0;

            if (magnetoLeft == 1) optionvar = 3; else optionvar = 0;
            if (start == 1) optionvar = 4;

            aux2Byte[0] = (byte)optionvar;            
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2194, aux2Byte);
            
        }

        public void DA42StartEngine2(int magnetoLeft, int magnetoRight, int start)
        {
            int optionvar = 0;

            if (magnetoRight == 1) optionvar = 3; else optionvar = 0;
            if (start == 1) optionvar = 4;

            aux2Byte[0] = (byte)optionvar;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2346, aux2Byte);
            
        }


        /// <summary>
        /// Only the five listed combinations map to a value. All off gives 1, either right switch
        /// alone gives 2, and either left switch alone gives 3. Any other combination, such as two
        /// switches on, sends 0.
        /// </summary>
        public void fuelSelectorSingleEngine(int leftOff, int leftCross, int rightOff, int rightCross)
        {
            int optionvar = 0;
            if (leftOff == 0 && leftCross == 0 && rightOff== 0 && rightCross==0) { optionvar = 1; } else
            if (leftOff == 0 && leftCross == 0 && rightOff == 0 && rightCross == 1) { optionvar = 2; } else 
            if (leftOff == 0 && leftCross == 0 && rightOff == 1 && rightCross == 0) { optionvar = 2; } else 
            if (leftOff == 0 && leftCross == 1 && rightOff == 0 && rightCross == 0) { optionvar = 3; } else 
            if (leftOff == 1 && leftCross == 0 && rightOff == 0 && rightCross == 0) { optionvar = 3; } 
            aux4Byte[0] = (byte)optionvar;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(8276, aux4Byte);

        }

        /// <summary>
        /// Each side is evaluated on its own. Neither switch on gives 1 and off gives 0, while
        /// cross gives 3 on the left or 2 on the right. Off is tested before cross, so it wins when
        /// both are set.
        /// </summary>
        public void fuelSelectorTwinEngine(int leftOff, int leftCross, int rightOff, int rightCross)
        {
            int optionvar = 0;
            if (leftOff == 0 && leftCross == 0) { optionvar = 1; } else
            if (leftOff == 1) { optionvar = 0; } else
            if (leftCross == 1) { optionvar = 3; }
            aux4Byte[0] = (byte)optionvar;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(8276, aux4Byte);
            if (rightOff == 0 && rightCross == 0) { optionvar = 1; } else
            if (rightOff == 1) { optionvar = 0; } else
            if (rightCross == 1) { optionvar = 2; }
            aux4Byte[0] = (byte)optionvar;
            aux4Byte[1] = 0;
            aux4Byte[2] = 0;
            aux4Byte[3] = 0;
            VFReceiver.sendWrite(8532, aux4Byte);
        }

        /// <summary>
        /// Status 1 sends 1.0 and any other value sends 0.0, as an 8-byte double. The right switch
        /// does the same at offset 14128.
        /// </summary>
        public void LeftCowlFlapSwitch(int status)
        {
            double value = 0.0f;
            if (status == 0) value = 0.0f;
            if (status == 1) value = 1f;
            VFReceiver.sendWrite(14320, BitConverter.GetBytes(value));
        }

        public void RightCowlFlapSwitch(int status)
        {
            double value = 0.0f;
            if (status == 0) value = 0.0f;
            if (status == 1) value = 1f;
            VFReceiver.sendWrite(14128, BitConverter.GetBytes(value));
        }


        /// <summary>
        /// Unlike cowlFlap, close is checked last here, so close wins when both inputs are on. The
        /// right-side method follows the same order.
        /// </summary>
        public void cowlFlapLeft(int cowlOpen, int cowlClose)
        {
            double value = 0.5f;
            if (cowlOpen == 0 && cowlClose == 0) value = 0.5f;
            if (cowlOpen == 1) value = 1.0f;
            if (cowlClose == 1) value = 0.0f;

            VFReceiver.sendWrite(14320, BitConverter.GetBytes(value));
        }

        public void cowlFlapRight(int cowlOpen, int cowlClose)
        {
            double value = 0.5f;
            if (cowlOpen == 0 && cowlClose == 0) value = 0.5f;
            if (cowlOpen == 1) value = 1.0f;
            if (cowlClose == 1) value = 0.0f;

            VFReceiver.sendWrite(14128, BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Left and right carburettor heat send the status as the low byte of a 2-byte value, to
        /// offsets 2226 and 2378.
        /// </summary>
        public void carburetorHeatLeft(int status)
        {
            aux2Byte[0] = (byte)status;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2226, aux2Byte);
        }

        public void carburetorHeatRight(int status)
        {
            aux2Byte[0] = (byte)status;
            aux2Byte[1] = 0;
            VFReceiver.sendWrite(2378, aux2Byte);
        }

        /// <summary>
        /// The pump is on when either the pump switch or the prime input is 1. Turboprop callers
        /// pass 0 for prime, so only the pump switch counts for them.
        /// </summary>
        public void fuelPumpLeft(int fPumpLeft, int primeLeft)
        {
            if (fPumpLeft == 1 || primeLeft == 1)
            {
                aux4Byte[0] = 1;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(15256, aux4Byte);
            }
            else
            {
                aux4Byte[0] = 0;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(15256, aux4Byte);
            }
        }

        public void fuelPumpRight(int fPumpRight, int primeRight)
        {
            if (fPumpRight == 1 || primeRight == 1)
            {
                aux4Byte[0] = 1;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(15064, aux4Byte);
            }
            else
            {
                aux4Byte[0] = 0;
                aux4Byte[1] = 0;
                aux4Byte[2] = 0;
                aux4Byte[3] = 0;
                VFReceiver.sendWrite(15064, aux4Byte);
            }
        }

    }
}
