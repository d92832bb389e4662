using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using SolvoRio;
using SolvoRio.Network.v20;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The tests' side of the hub link: a socket on the hub's port 43000 that catches what
    /// VFReceiver sends, and VFReceiver started once (or as the program already started it).
    /// </summary>
    static class TestHub
    {
        static UdpClient hub;

        public static int ReceiverPort()
        {
            if (hub == null)
            {
                hub = new UdpClient(new IPEndPoint(IPAddress.Loopback, 43000));
            }
            if (Static(typeof(VFReceiver), "udpListen") == null)
                VFReceiver.start(new byte[] { 1, 0xB0, 0xB3 }, 46000);
            return (int)Static(typeof(VFReceiver), "listenPort");
        }

        public static object Static(Type type, string name)
        {
            return type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
        }

        /// <summary>Every datagram already waiting at the hub.</summary>
        public static List<byte[]> Received()
        {
            var all = new List<byte[]>();
            var from = new IPEndPoint(IPAddress.Any, 0);
            while (hub.Available > 0) all.Add(hub.Receive(ref from));
            return all;
        }

        /// <summary>The write datagrams waiting at the hub, as offset and data.</summary>
        public static List<KeyValuePair<int, byte[]>> Writes()
        {
            var writes = new List<KeyValuePair<int, byte[]>>();
            foreach (byte[] d in Received())
                if (d[0] == 0x02)
                {
                    var data = new byte[d.Length - 5];
                    Array.Copy(d, 5, data, 0, data.Length);
                    writes.Add(new KeyValuePair<int, byte[]>(d[3] | (d[4] << 8), data));
                }
            return writes;
        }

        public static void Send(int port, byte[] datagram)
        {
            using (var client = new UdpClient())
                client.Send(datagram, datagram.Length, new IPEndPoint(IPAddress.Loopback, port));
        }

        public static void WaitFor(Func<bool> condition)
        {
            bool met = false;
            for (int i = 0; i < 100 && !(met = condition()); i++) System.Threading.Thread.Sleep(20);
            Assert.True(met);
        }
    }
}
