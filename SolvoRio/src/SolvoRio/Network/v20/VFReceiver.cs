/*
 * Connects the shared byte registry to a local hub over UDP. One socket receives data datagrams
 * and writes their payload into PeltaFen at the offset they carry. A second socket receives text
 * commands that set screen-loading and top-most flags on Cockpit. A third socket sends
 * subscription and write datagrams to the hub. A one-second timer sets the connection state to 0
 * when no data datagram has arrived within that time. start must run before any other member,
 * because it creates the sockets and the timer.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace SolvoRio.Network.v20
{
    public class VFReceiver
    {
        static UdpClient udpListen;
        static UdpClient udpListenInstruccions;
        static UdpClient udpSend;
        static int listenPort = 44088;
        static int listenPortInstruccions = 44090;
        static bool running = true;
        static byte[] substribeStream;
        /// <summary>
        /// All outgoing traffic goes to the loopback address on this fixed port.
        /// </summary>
        static IPEndPoint ipHub = new IPEndPoint(IPAddress.Parse("127.0.0.1"), 43000);

        public static string version = "22-11-2017";

        /// <summary>
        /// Binds three sockets derived from port, so port must leave port+2 and port+100 free or
        /// the constructor throws. It arms both receive loops before creating the timer.
        /// </summary>
        public static void start(byte[] substribeStream, int port = 44088)
        {
            VFReceiver.substribeStream = substribeStream;
            VFReceiver.listenPort = port;
            VFReceiver.running = true;
            VFReceiver.udpListen = new UdpClient(listenPort);
            // With the default port this equals listenPortInstruccions, which is only used as the
            // initial endpoint in ReceiveInstruccions.
            VFReceiver.udpListenInstruccions = new UdpClient(listenPort + 2);
            VFReceiver.udpSend = new UdpClient(listenPort + 100);
            startListen();
            startListenInstruccions();
            VFReceiver.timeoutConnection = new System.Timers.Timer();
            timeoutConnection.Elapsed += new System.Timers.ElapsedEventHandler(timeoutConnection_Tick);
            timeoutConnection.Interval = 1000;
            timeoutConnection.Start();
        }

        /// <summary>
        /// Resends the stream given to start. It throws if start has not run, because udpSend is
        /// null until then.
        /// </summary>
        public static void updateSubscription()
        {
            udpSend.Send(substribeStream, substribeStream.Length, ipHub);
        }

        /// <summary>
        /// Clearing running first stops the receive callbacks from re-arming. Any exception, for
        /// example from a field never assigned, is swallowed and skips the steps after it.
        /// </summary>
        public static void stop()
        {
            try
            {
                VFReceiver.running = false;
                udpListen.Close();
                udpListenInstruccions.Close();
                udpSend.Close();
                timeoutConnection.Stop();
                SolvoRio.PeltaFen.timerUpdateValues.Stop();
            }
            catch (Exception) { }
        }

        private static bool startListenInstruccions()
        {
            VFReceiver.udpListenInstruccions.BeginReceive(new AsyncCallback(ReceiveInstruccions), new object());
            return true;
        }
        private static void ReceiveInstruccions(IAsyncResult ar)
        {
            try
            {
                IPEndPoint ipEnd = new IPEndPoint(IPAddress.Any, listenPortInstruccions);
                Byte[] data = VFReceiver.udpListenInstruccions.EndReceive(ar, ref ipEnd);

                String dataString = Encoding.ASCII.GetString(data);

                // IndexOf matches "01:" anywhere, but the name is always taken after the first
                // three characters. "01:Main" gives "Main".
                if (dataString.IndexOf("01:") != -1)
                {
                    SolvoRio.Models.General.Cockpit.loadScreenName = dataString.Substring(3);
                    SolvoRio.Models.General.Cockpit.loadScreen = true;
                }
                else if (dataString.IndexOf("02:") != -1)
                {
                    // "02:1" turns top-most on and any other fourth character turns it off. "02:"
                    // alone throws in Substring and is ignored by the catch.
                    SolvoRio.Models.General.Cockpit.topMostValue = dataString.Substring(3, 1).Equals("1") ? true : false;
                    SolvoRio.Models.General.Cockpit.topMostChange = true;
                }
                else
                {
                    SolvoRio.Models.General.Cockpit.loadScreenName = dataString;
                    SolvoRio.Models.General.Cockpit.loadScreen = true;
                }

                
            }
            catch (Exception) { }

            // Only one receive is pending at a time, so each callback must start the next one.
            // After stop, the closed socket's EndReceive throws, the exception is caught, and the
            // loop ends.
            if (VFReceiver.running)
                VFReceiver.startListenInstruccions();
        }

        private static bool startListen()
        {
            VFReceiver.udpListen.BeginReceive(new AsyncCallback(Receive), new object());
            return true;
        }


        static System.Timers.Timer timeoutConnection;
        static byte[] offsetByte = new byte[2];
        /// <summary>
        /// Layout is byte 0 ignored, bytes 1 and 2 the offset as UInt16 in BitConverter order, and
        /// bytes 3 onward the payload. A 6-byte datagram writes 3 bytes. A datagram under 3 bytes
        /// gives a negative array size, which throws and lands in the catch.
        /// </summary>
        private static void Receive(IAsyncResult ar)
        {
            try
            {
                SolvoRio.Models.General.Cockpit.estatConnexio = 1;
                // Disabling and then re-enabling restarts the one-second countdown, so state 0 is
                // reached only after a full second with no datagram.
                VFReceiver.timeoutConnection.Enabled = false;
                IPEndPoint ipEnd = new IPEndPoint(IPAddress.Any, listenPort);
                Byte[] data = VFReceiver.udpListen.EndReceive(ar, ref ipEnd);
                Byte[] dataWrite = new Byte[data.Length - 3];

                Array.Copy(data, 1, offsetByte, 0, 2);
                Array.Copy(data, 3, dataWrite, 0, dataWrite.Length);
                PeltaFen.WriteDirect(BitConverter.ToUInt16(offsetByte, 0), dataWrite);
                VFReceiver.timeoutConnection.Enabled = true;
                VFReceiver.timeoutConnection.Start();
            }
            catch (Exception) {
                if (VFReceiver.running) VFReceiver.timeoutConnection.Start();
            }

            if (VFReceiver.running)
                startListen();
        }

        /// <summary>
        /// Datagram is 0x02, two zero bytes, the offset in BitConverter order, then the data. On a
        /// little-endian machine, offset 0x0102 with 2 bytes of data gives 02 00 00 02 01 d0 d1.
        /// </summary>
        public static void sendWrite(short offset, byte[] data)
        {
            Byte[] datagram = new Byte[data.Length + 5];
            Byte[] offsetBytes = BitConverter.GetBytes(offset);

            datagram[0] = 0x02;
            Array.Copy(offsetBytes, 0, datagram, 3, offsetBytes.Length);
            Array.Copy(data, 0, datagram, 5, data.Length);
            udpSend.Send(datagram, datagram.Length, ipHub);
        }

        /// <summary>
        /// The timer repeats every second while enabled, so it keeps forcing 0 until a datagram
        /// arrives.
        /// </summary>
        private static void timeoutConnection_Tick(Object sender, EventArgs e)
        {
            SolvoRio.Models.General.Cockpit.estatConnexio = 0;
        }

    }
}
