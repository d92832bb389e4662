/*
 * Turns UDP text datagrams into registry writes: the text between the first and second '!' goes to
 * FsuipcVar.populate, and its offset and resultShort are written with PeltaFen.Write. Receiving is
 * a chain of BeginReceive calls, and each callback arms the next one while running is true.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Legacy;

namespace SolvoRio.Network
{
    public class ReceiverLegacy
    {
        private static UdpClient udpListen;

        static int listenPort = 55012;

        static bool running = true;

        public static void start(int port = 55012)
        {
            ReceiverLegacy.listenPort = port;
            ReceiverLegacy.udpListen = new UdpClient(ReceiverLegacy.listenPort);
            startListen();
        }

        public static void stop()
        {
            try
            {
                ReceiverLegacy.running = false;
                udpListen.Close();                
            }
            catch (Exception) { }
        }

        private static bool startListen()
        {
            ReceiverLegacy.udpListen.BeginReceive(new AsyncCallback(Receive), new object());
            return true;
        }
        
        private static void Receive(IAsyncResult ar)
        {
            try
            {
                IPEndPoint ipEnd = new IPEndPoint(IPAddress.Any, listenPort);
                Byte[] data = ReceiverLegacy.udpListen.EndReceive(ar, ref ipEnd);

                String dataString = Encoding.ASCII.GetString(data);

                FsuipcVar registry = new FsuipcVar();
                // A datagram without '!' throws here and is dropped by the catch below, like any
                // other failure.
                registry.populate(dataString.Split('!')[1]);

                PeltaFen.Write(registry.getOffset(), registry.resultShort);
            }
            catch (Exception) { }

            // After stop, EndReceive on the closed client throws, and the cleared flag ends the
            // chain.
            if (ReceiverLegacy.running)
                startListen();
        }
    }
}
