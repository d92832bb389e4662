/*
 * Provides helper services built from a settings file: the constructor reads paths, window names
 * and screen coordinates once, and the methods use them later. Text is sent to a local gauges
 * program as UDP datagrams, a backed-up config file can be restored or have its network address
 * rewritten, and an external program can be switched between launched-and-placed and killed. An
 * address string is built from four bytes read through SolvoRio.PeltaFen. The launch toggle keeps
 * its state between calls in teamViewerStatus and teamViewerProc, so the same method alternates
 * between starting and stopping.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace TallaTec
{
    class SOLOUtils
    {

        private ConfigurationFile configFile;
        private string aircraftIdPath = "";

        public int aircraftId = 0;

        public IniFile aircraftIni;


        private Process teamViewerProc;
        private IntPtr teamViewerHandle;
        /// <summary>
        /// 0 means nothing is launched; 1 means checkTeamViewerSelection started the program.
        /// </summary>
        private int teamViewerStatus = 0;

        private UdpClient udpClientGauges;

        int mem_AP_master = 0;
        int mem_AP_alt = 0;

        String teamviewerPath = "";
        String teamviewerWindowName = "";
        int teamViewerCoordX = 0;
        int teamViewerCoordY = 0;
        int connStatusFormCoordX = 0;
        int connStatusFormCoordY = 0;

        bool b737active = false;

        private String VFGaugesGameWindowName = "";
        private Process aeroSystems;

        private bool firstTime = true;

        /// <summary>
        /// All settings are read here, so a missing or non-numeric coordinate setting makes
        /// Int32.Parse throw and the object is never built.
        /// </summary>
        public SOLOUtils(ConfigurationFile config)
        {
            configFile = config;
            aircraftIdPath = configFile.ReadSetting("AircraftIdPath");
            teamviewerPath = configFile.ReadSetting("TeamViewerPath");
            teamviewerWindowName = configFile.ReadSetting("TeamViewerWindowName");
            VFGaugesGameWindowName = configFile.ReadSetting("VFGaugesGameWindowName");
            teamViewerCoordX = Int32.Parse(configFile.ReadSetting("teamViewerCoordX"));
            teamViewerCoordY = Int32.Parse(configFile.ReadSetting("teamViewerCoordY"));
            connStatusFormCoordX = Int32.Parse(configFile.ReadSetting("connStatusFormCoordX"));
            connStatusFormCoordY = Int32.Parse(configFile.ReadSetting("connStatusFormCoordY"));
            aircraftIni = new IniFile(aircraftIdPath);

        }

        /******** SERVICES FUNCTIONS ********/
        private void InitSocketGauges(int udpPort)
        {
            //client para enviar pantallas a los gauges
            udpClientGauges = new UdpClient("127.0.0.1", udpPort);
        }

        /// <summary>
        /// Encodes the whole string as ASCII, so each character becomes one byte and any non-ASCII
        /// character becomes '?'. The bytes go out as a single datagram to the port given to
        /// InitSocketGauges, which must have run first.
        /// </summary>
        public void setGaugesSTBScreen(String screen)
        {
            byte[] datagram = Encoding.ASCII.GetBytes(screen);
            try
            {
                udpClientGauges.Send(datagram, datagram.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Writes ip under the key address in the NETWORK section of the INI file at filePath; any
        /// failure only shows a message box.
        /// </summary>
        private void SetIpAeroSystems(string ip, string filePath)
        {
            try
            {
                IniFile asConfig = new IniFile(filePath);
                asConfig.IniWriteValue("NETWORK", "address", ip);
            }
            catch
            {
                MessageBox.Show("Error escribiendo");
            }
        }

        public void CopyAeroSystemsConfig()
        {
            try
            {
                // The copy overwrites the existing config with the backup. A failure, such as a
                // missing backup, is shown to the user.
                File.Copy(configFile.ReadSetting("AeroSystemsConfigBackupPath"), configFile.ReadSetting("AeroSystemsConfigPath"), true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
        }

        /// <summary>
        /// Works as a toggle: with status 0 it launches and places the program, otherwise it kills
        /// the stored process and resets status to 0. A failed launch leaves status at 0, so the
        /// next call tries to start again.
        /// </summary>
        public void checkTeamViewerSelection()
        {
            if (teamViewerStatus == 0)
            {
                bool found = false;
                try
                {
                    // The Process object is kept undisposed in the field, so that StopProcess can
                    // end the program on the next call.
                    teamViewerProc = new Process();
                    teamViewerProc.StartInfo.FileName = teamviewerPath;
                    teamViewerProc.Start();
                    teamViewerStatus = 1;

                    // Polls until the launched process has a main window, then moves it. The
                    // loop has no delay and ends only on a nonzero handle or an exception; one
                    // after a successful start is swallowed.
                    while (!found)
                    {
                        IntPtr pHandle = teamViewerProc.MainWindowHandle;
                        if (pHandle != IntPtr.Zero)
                        {
                            KeysMouseEmulator.setWindowPosition(pHandle, teamViewerCoordX, teamViewerCoordY);
                            found = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A program that could not be started is shown to the user.
                    if (teamViewerStatus == 0) MessageBox.Show(ex.Message, "Error");
                }
            }
            else
            {
                StopProcess(teamViewerProc);
                // The reset happens even if the kill failed, for example because the program had
                // already exited.
                teamViewerStatus = 0;
            }
        }

        /// <summary>
        /// Kill throws when the process has already exited or was never started. That is ignored so
        /// callers can always clear their own state.
        /// </summary>
        private static void StopProcess(Process p)
        {
            try
            {
                p.Kill();
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// Reads four single bytes at consecutive offsets and joins their decimal values with dots,
        /// so values a, b, c and d give "a.b.c.d". Each byte is set back to 0 before its read.
        /// </summary>
        public String getIpPREPAR3D()
        {
            String ret = "";
            byte subnetPart = 0;

            SolvoRio.PeltaFen.Read(20746, ref subnetPart);
            ret += subnetPart.ToString() + ".";
            subnetPart = 0;
            SolvoRio.PeltaFen.Read(20747, ref subnetPart);
            ret += subnetPart.ToString() + ".";
            subnetPart = 0;
            SolvoRio.PeltaFen.Read(20748, ref subnetPart);
            ret += subnetPart.ToString() + ".";
            subnetPart = 0;
            SolvoRio.PeltaFen.Read(20749, ref subnetPart);
            ret += subnetPart.ToString();

            return ret;
        }
    }
}
