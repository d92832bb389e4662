/*
 * A Windows Forms window that polls four I2C input devices over a serial port, hands each new
 * input snapshot to a Cockpit object together with the previous one, and can colour one textbox
 * per input bit to show its state. The constructor reads settings, opens the port, registers the
 * read commands and sends the first read; the packet event then only raises a flag, and the 15 ms
 * UI timer consumes that flag, reads the inputs and sends the next read, so reads and handling
 * alternate one packet at a time. The constructor also opens a UDP connection on the first free
 * port in a range and starts three slower timers that poll it and read connection status and
 * engine type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;
using System.Drawing.Drawing2D;
using SolvoRio.Network.v20;
using SolvoRio;
using TallaTec;
using System.IO.Ports;
using System.Timers;
using System.Linq;

namespace VFCockpitSOLOGA {
    public partial class VFCockpit : Form {
        //Main variables
        readonly Color VF_Orange = ColorTranslator.FromHtml("#FFEE7700");

        //I2C Comunications
        TallaTec.I2CManager _I2CManager;
        /// <summary>
        /// Four one-byte reads; their addresses 0x71, 0x73, 0x75 and 0x77 match the prefixes of the
        /// four textbox columns I71x, I73x, I75x and I77x.
        /// </summary>
        TallaTec.I2CReadCommand[] _readCMDS;

        //Configuration file variables
        ConfigurationFile _fileSettings;

        //Cockpit information
        Cockpit _cockpit;

        //Solo Utilities
        TallaTec.SOLOUtils _soloUtils;

        /// <summary>
        /// Last snapshot handed to doActions, keyed by input address; the next snapshot is compared
        /// against it.
        /// </summary>
        Dictionary<int, int> mem_IOStatus = new Dictionary<int, int>();
        public bool I2CReadOnce = false;
        public int I2CCounter = 0;
        /// <summary>
        /// Raised by the packet event and cleared by the 15 ms tick; the tick does nothing with the
        /// inputs until this is set.
        /// </summary>
        bool dataInFlag = false;

        int refreshRateCounter = 0;
        int refreshRateTime;
        byte[] aux1Byte = new byte[1];
        byte[] aux2Byte = new byte[2];
        int baseUDPPort = 44050;

        /// <summary>
        /// Static and defaulting to Piston (0) until the 3-second timer reads an engine type.
        /// </summary>
        public static AircraftType AircraftEngine;

        public enum AircraftType
        {
            Piston = 0,
            Turboprop
        }

        int UDPPort;
        public static System.Timers.Timer timerUpdateValues;
        public static System.Timers.Timer timerUpdateSubscription;
        public static System.Timers.Timer timerUpdateValues_3seconds;
        public static System.Timers.Timer inputCheckTimer;
        public static int connectionStatus;
        public bool _displayStatus = false;

        public VFCockpit() {
            InitializeComponent();
            dataInFlag = false;

            //Inicializar Manejador de I2C
            _I2CManager = new TallaTec.I2CManager();
            _I2CManager.I2CPackedRecieved += new EventHandler<I2CPackedRecievedEventArgs>(I2CMAN_I2CPackedRecieved);

           //Get configuration from configuracion.ini file.
            _fileSettings = new ConfigurationFile();

            //Inicializate the cockpit actions
            _cockpit = new Cockpit(_fileSettings, _I2CManager);

            //Inicialize the solo utils (Catch Connection)
            _soloUtils = new SOLOUtils(_fileSettings);
            // Defaults used when ReadSetting throws; if reading "baudrate" throws, the port value
            // read just before it is kept.
            string valorPNL = "auto";
            string valorBR = "57600";

            try {
                valorPNL = _fileSettings.ReadSetting("port");
                valorBR = _fileSettings.ReadSetting("baudrate");
            } catch (Exception E) {
                MessageBox.Show(E.Message, "Error");
            }

            try {
                //Inicializar puerto serial
                if (valorPNL == "auto") {
                    // An empty result shows a message and leaves no port open, but the constructor
                    // still continues.
                    string ultimoPuerto = _I2CManager.findSerialPort();
                    if (ultimoPuerto != "") {
                        _I2CManager.InitSerialPort(ultimoPuerto, Int32.Parse(valorBR), Parity.None, 8, StopBits.One);
                    } else {
                        MessageBox.Show("No Serial Port found in this computer.", "Error");
                    }
                } else {
                    _I2CManager.InitSerialPort(valorPNL, Int32.Parse(valorBR), Parity.None, 8, StopBits.One);
                }
            } catch (Exception E) {
                MessageBox.Show(E.Message, "Error");
                // A port that cannot be opened, or a non-numeric baud rate, ends the process with
                // exit code 1.
                Environment.Exit(1);
            }
            //Inicializar vectores de datos I2C a leer.
            try {
                _readCMDS = new I2CReadCommand[] { 
                    new I2CReadCommand(0x71, 1),
                    new I2CReadCommand(0x73, 1),
                    new I2CReadCommand(0x75, 1),
                    new I2CReadCommand(0x77, 1)
                }; //DI Base "7"
                _I2CManager.setI2CReadComands(_readCMDS);
            } catch (ArgumentException E) {
                // A null array makes every later sendI2CReadCMD show an error instead of sending.
                _readCMDS = null;
                MessageBox.Show(E.Message, "Error");
            }
            //Inicializar timer para chequeo de cambios en el array. (Cada 15 milisegundos)
            //Backup Timer.
            inputCheckTimer = new System.Timers.Timer();
            // The timers that touch controls tick on the UI thread, one tick at a time.
            inputCheckTimer.SynchronizingObject = this;
            inputCheckTimer.Elapsed += new ElapsedEventHandler(this.inputCheckTimer_Tick); // Everytime timer ticks, inputCheckTimer_Tick will be called
            inputCheckTimer.Interval = 15;              // Timer will tick every 15 ms

            refreshRateTime = Environment.TickCount;
            refreshRateCounter = 0;

            //Enviamos el primer dato de lectura
            sendI2CReadCMD();

            // Parsed outside any try, so a missing or non-numeric value throws out of the
            // constructor.
            baseUDPPort = Int32.Parse(_fileSettings.ReadSetting("baseUDPPORT"));

            // No SynchronizingObject here, so readConnectHub runs on a thread-pool thread,
            // concurrently with the UI ticks.
            timerUpdateValues = new System.Timers.Timer();
            timerUpdateValues.Elapsed += new ElapsedEventHandler(this.timerUpdateValues_Tick);
            timerUpdateValues.Interval = 100; // ITS in milliseconds 
            timerUpdateValues.Enabled = false;

            timerUpdateValues_3seconds = new System.Timers.Timer();
            timerUpdateValues_3seconds.SynchronizingObject = this;
            timerUpdateValues_3seconds.Elapsed += new ElapsedEventHandler(this.timerUpdateValues_3seconds_Tick);
            timerUpdateValues_3seconds.Interval = 3000; // ITS in milliseconds 
            timerUpdateValues_3seconds.Enabled = false;

            timerUpdateSubscription = new System.Timers.Timer();
            timerUpdateSubscription.Elapsed += new ElapsedEventHandler(this.timerUpdateSubscription_Tick);
            timerUpdateSubscription.Interval = 2000; // ITS in milliseconds 
            timerUpdateSubscription.Enabled = false;


            // Must come after all the timers are created, because it starts three of them; the
            // input timer starts last, after the first read is already pending.
            InitConnectHubConnection();
            inputCheckTimer.Start();
        }

        #region Main methods

        /// <summary>
        /// This function sends the command to read I2C device
        /// </summary>
        public void sendI2CReadCMD() {
            if (_readCMDS != null) {
                try {
                    _I2CManager.sendI2CReadComands();
                } catch (Exception E) {
                    MessageBox.Show(E.Message, "Error");
                }
            } else {
                MessageBox.Show("I2CReadCommandsArray is null. No I2C commands to send.", "Error");
            }
        }

        #endregion

        #region Handler Events

        /// <summary>
        /// Flags that a new I2C packet has been received.
        /// </summary>
        private void I2CMAN_I2CPackedRecieved(object sender, I2CPackedRecievedEventArgs e) {
            dataInFlag = true;
        }

        #endregion

        #region Logic

        public void MaximizeWindow() {
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activate();
        }

        /// <summary>
        /// Returns true exactly once, for the first packet after start.
        /// </summary>
        bool checkFirstDataRead() {
            if (!I2CReadOnce) {
                I2CReadOnce = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Timer used to check in data from I2C
        /// </summary>
        private void inputCheckTimer_Tick(object sender, EventArgs e) {
            // A tick queued before the form closed runs after it: it finds a released port, so it does nothing.
            if (IsDisposed) return;
            I2CCounter++;
            if (dataInFlag) {
                dataInFlag = false;
                refreshRateCounter++;
                I2CCounter = 0;
                // The first packet is only displayed and never reaches doActions; mem_IOStatus
                // stays empty, so the second packet is compared against an empty snapshot.
                if (checkFirstDataRead()) {
                    Dictionary<int, int> d = _I2CManager.getInputsStatus();
                    if (_displayStatus) {
                        UpdateDisplayData(d);
                    }
                } else {
                    Dictionary<int, int> diStatus = _I2CManager.getInputsStatus();
                    _cockpit.doActions(diStatus, mem_IOStatus);
                    if (_displayStatus) {
                        UpdateDisplayData(diStatus);
                    }
                    // A separate copy is stored, so the snapshot cannot change if the manager
                    // later modifies the dictionary it returned.
                    mem_IOStatus = new Dictionary<int, int>(diStatus);
                }
                // The next read is requested only after this packet is handled, keeping at most
                // one read in flight.
                sendI2CReadCMD();
            }
            //We get refreshRateCounter to know the speed of de event "dataInFlag"
            if (Environment.TickCount - refreshRateTime > 1000) {
                // Counts packets within a window of roughly one second, then restarts the window.
                refreshRateCounter = 0;
                refreshRateTime = Environment.TickCount;
            }
            // About 150 × 15 ms ≈ 2.25 s without a packet clears the port and sends a fresh read,
            // so a lost reply does not stop polling.
            if (I2CCounter > 150) {
                //Reset de UART Port
                _I2CManager.clearPort();
                //Retomamos comandos i2c.
                sendI2CReadCMD();
                //Contador de I2C
                I2CCounter = 0;
            }
        }
      
        private void timerUpdateValues_Tick(object sender, ElapsedEventArgs e) {
            _cockpit.readConnectHub();
        }

        private void timerUpdateValues_3seconds_Tick(object sender, ElapsedEventArgs e) {
            if (IsDisposed) return;
            byte connectionStatus_byte = 0;
            PeltaFen.Read(20736, ref connectionStatus_byte);
            connectionStatus = connectionStatus_byte;

            byte AircraftEngineType = 0;
            PeltaFen.Read(1545, ref AircraftEngineType);
            int engine_type = AircraftEngineType;
            Debug.WriteLine(engine_type);
            // Values other than 0, 1 and 5 leave the previous engine and label unchanged.
            if (engine_type == 0) {
                AircraftEngine = AircraftType.Piston;
                aircraftEngineLabel.Text = "Piston";
            }
            if (engine_type == 1) {
                AircraftEngine = AircraftType.Turboprop;
                aircraftEngineLabel.Text = "Turbojet";
            }

            if (engine_type == 5) {
                AircraftEngine = AircraftType.Turboprop;
                aircraftEngineLabel.Text = "Turboprop";
            }
        }
      
        private void timerUpdateSubscription_Tick(object sender, ElapsedEventArgs e) {
            VFReceiver.updateSubscription();
        }
        private Boolean InitSolvoRioConnection(int udpPort) {
            // Only the first two bytes of the port are sent; with little-endian byte order, port
            // 44050 (0xAC12) becomes 0x12, 0xAC.
            byte[] udpPortBytes = BitConverter.GetBytes(udpPort);
            byte[] data = new byte[] 
                { 
                    1, udpPortBytes[0], udpPortBytes[1],

                    0x20, 0x00, 0x00,  0x40, 0x20, 0x40,
                    0x00, 0x40, 0x20,  0x80, 0x00, 0x40,
                    0x20, 0xC0, 0x00,  0x30
                };

            // Called again on every port attempt, since InitConnectHubConnection may call this
            // method up to 20 times.
            PeltaFen.initialize(65536, 0); // Max data structure size
            //Data trasmission starts with every function update requested
            try {
                VFReceiver.start(data, udpPort);
            } catch (System.Exception) {
                // Any exception from start counts as "port unavailable" and lets the caller try
                // the next port.
                return false;
            }
            return true;
        }

        private void InitConnectHubConnection() {
            // Tries ports baseUDPPort to baseUDPPort + 19 (44050–44069 with the default); if all
            // fail, UDPPort stays 0 and the timers still start.
            for (int i = baseUDPPort; i < baseUDPPort + 20; i++) {
                if (InitSolvoRioConnection(i)) {
                    this.UDPPort = i;
                    break;
                }
            }
            timerUpdateValues.Start();
            timerUpdateSubscription.Start();
            timerUpdateValues_3seconds.Start();
        }

        #endregion

        private void VFCockpit_FormClosing(object sender, FormClosingEventArgs e) {
            // Timers are stopped before the manager is disposed, so no new tick reaches the
            // disposed manager.
            inputCheckTimer.Enabled = false;
            timerUpdateValues.Enabled = false;
            timerUpdateSubscription.Enabled = false;
            timerUpdateValues_3seconds.Enabled = false;
            _I2CManager.Dispose();
        }

        public void UpdateDisplayData(Dictionary<int, int> inputsStatus) {
            int addr, ij;
            int ii = 0x710;
            try {
                // Steps by 0x20 from 0x710 and takes eight addresses per step; e.g. key 0x752 with
                // value 1 gives control name "I752" and paints it gold, and any other value paints
                // it gray.
                for (addr = ii; addr < ii + 0x100; addr = addr + 0x20) {
                    for (ij = addr; ij < addr + 8; ij++) {
                        // Only addresses present in the dictionary are repainted; absent ones keep
                        // their current colour.
                        if (inputsStatus.ContainsKey(ij)) {
                            if (inputsStatus[ij] == 1)
                                groupBoxDIO0x70.Controls["I" + ij.ToString("X")].BackColor = Color.Gold;
                            else
                                groupBoxDIO0x70.Controls["I" + ij.ToString("X")].BackColor = Color.Gray;
                        }
                    }
                }
            } catch (ArgumentException e) {
                MessageBox.Show(e.Message, "Error");
            }
        }

        public void CleanGraphicButtons() {
            int addr, ij;
            int ii = 0x710;
            int rows = 4;
            try {
                // Four rows (0x710, 0x730, 0x750, 0x770) of eight bits each, so 32 textboxes are
                // reset to white.
                for (addr = ii; addr < ii + 0x20 * rows; addr = addr + 0x20) {
                    for (ij = addr; ij < addr + 8; ij++) {
                        groupBoxDIO0x70.Controls["I" + ij.ToString("X")].BackColor = Color.White;
                    }
                }
            } catch (ArgumentException e) {
                MessageBox.Show(e.Message, "Error");
            }
        }

        private void DisplayStatusButton_Click(object sender, EventArgs e) {
            if (_displayStatus) {
                _displayStatus = false;
                DisplayStatusButton.Text = "Activar Status";
                // Resets the colours so the display does not keep stale states while updates are
                // off; after switching on, colours appear only with the next packet.
                CleanGraphicButtons();
            } else {
                _displayStatus = true;
                DisplayStatusButton.Text = "Desactivar Status";
            }
        }
    }
}
