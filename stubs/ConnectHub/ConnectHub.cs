// Stand-in for the connect hub, the simulator link this machine lacks. UDP on 127.0.0.1:43000,
// 64 KiB of simulator memory. A write ([0x02, 0, 0, offsetLo, offsetHi, data...]) is stored and
// printed when it changes the memory; a subscription ([0x01, portLo, portHi] then groups
// [0x20, startHi, startLo, pages]) is remembered, and every 100 ms each subscriber gets its regions
// as data datagrams ([0, offsetLo, offsetHi, data...]). Memory is also set from a values file,
// re-read every second: lines "offset type value" with the types b s i l f d (e.g. 10292 d 24).
// Usage: mono ConnectHub.exe VALUES_FILE
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ConnectHub
{
    static class Program
    {
        static readonly byte[] memory = new byte[65536];
        static readonly Dictionary<IPEndPoint, List<int[]>> subscribers = new Dictionary<IPEndPoint, List<int[]>>();
        static readonly object thisLock = new object();

        static bool Store(int offset, byte[] data, int index)
        {
            bool changed = false;
            for (int i = index; i < data.Length && offset + i - index < memory.Length; i++)
            {
                changed |= memory[offset + i - index] != data[i];
                memory[offset + i - index] = data[i];
            }
            return changed;
        }

        static byte[] Encode(string type, string value)
        {
            var c = CultureInfo.InvariantCulture;
            switch (type)
            {
                case "b": return new[] { byte.Parse(value, c) };
                case "s": return BitConverter.GetBytes(short.Parse(value, c));
                case "i": return BitConverter.GetBytes(int.Parse(value, c));
                case "l": return BitConverter.GetBytes(long.Parse(value, c));
                case "f": return BitConverter.GetBytes(float.Parse(value, c));
                case "d": return BitConverter.GetBytes(double.Parse(value, c));
            }
            throw new FormatException("unknown type " + type);
        }

        static void ReadValues(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 3 || parts[0].StartsWith("#")) continue;
                try
                {
                    int offset = int.Parse(parts[0], CultureInfo.InvariantCulture);
                    lock (thisLock)
                        if (Store(offset, Encode(parts[1], parts[2]), 0)) Console.WriteLine("value " + line.Trim());
                }
                catch (Exception e) { Console.WriteLine("values file: " + line + ": " + e.Message); }
            }
        }

        static void Main(string[] args)
        {
            var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 43000));
            Console.WriteLine("connect hub on 127.0.0.1:43000, values from " + args[0]);
            new Thread(() =>
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] data;
                    try { data = udp.Receive(ref from); } catch (SocketException) { continue; }
                    lock (thisLock)
                    {
                        if (data.Length >= 3 && data[0] == 0x01)
                        {
                            var regions = new List<int[]>();
                            for (int i = 3; i + 3 < data.Length; i += 4)
                                regions.Add(new[] { (data[i + 1] << 8) | data[i + 2], data[i + 3] * 256 });
                            var subscriber = new IPEndPoint(from.Address, data[1] | (data[2] << 8));
                            if (!subscribers.ContainsKey(subscriber)) Console.WriteLine("subscriber " + subscriber);
                            subscribers[subscriber] = regions;
                        }
                        else if (data.Length > 5 && data[0] == 0x02)
                        {
                            int offset = data[3] | (data[4] << 8);
                            if (Store(offset, data, 5))
                                Console.WriteLine("write " + offset + " (0x" + offset.ToString("X4") + "): " + BitConverter.ToString(data, 5));
                        }
                    }
                }
            }) { IsBackground = true }.Start();

            for (int tick = 0; ; tick++)
            {
                if (tick % 10 == 0) ReadValues(args[0]);
                lock (thisLock)
                {
                    foreach (var subscriber in subscribers)
                        foreach (int[] region in subscriber.Value)
                        {
                            int length = Math.Min(region[1], memory.Length - region[0]);
                            var datagram = new byte[length + 3];
                            datagram[1] = (byte)region[0];
                            datagram[2] = (byte)(region[0] >> 8);
                            Array.Copy(memory, region[0], datagram, 3, length);
                            try { udp.Send(datagram, datagram.Length, subscriber.Key); } catch (SocketException) { }
                        }
                }
                Thread.Sleep(100);
            }
        }
    }
}
