// Stand-in for the I2C panel board, a device this machine lacks. It opens the board's end of the
// virtual serial line (serial-line.sh), answers each read request ('R', address, byte count) with
// 'D', address, byte count and the data bytes, taking the switches that are on from a file (one
// hex input key a line, e.g. 712, re-read on each request), and prints each write command
// ('W', address, byte count, bytes) it gets.
// Usage: mono PanelBoard.exe BOARD_TTY SWITCHES_FILE
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;

namespace PanelBoard
{
    static class Program
    {
        static HashSet<int> ReadSwitches(string path)
        {
            var on = new HashSet<int>();
            if (!File.Exists(path)) return on;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("0x")) line = line.Substring(2);
                int key;
                if (int.TryParse(line, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out key)) on.Add(key);
            }
            return on;
        }

        static void Main(string[] args)
        {
            var port = new SerialPort(args[0], 57600, Parity.None, 8, StopBits.One);
            port.ReadTimeout = SerialPort.InfiniteTimeout;
            port.Open();
            Console.WriteLine("panel board on " + args[0] + ", switches from " + args[1]);
            var message = new List<byte>();
            var buffer = new byte[256];
            while (true)
            {
                int count = port.Read(buffer, 0, buffer.Length);
                for (int i = 0; i < count; i++)
                {
                    byte b = buffer[i];
                    if (message.Count == 0 && b != 'R' && b != 'W') continue;
                    message.Add(b);
                    if (message.Count < 3) continue;
                    if (message[0] == 'R')
                    {
                        HashSet<int> on = ReadSwitches(args[1]);
                        int address = message[1], length = message[2];
                        var reply = new byte[length + 3];
                        reply[0] = (byte)'D';
                        reply[1] = (byte)address;
                        reply[2] = (byte)length;
                        for (int n = 0; n < length; n++)
                            for (int bit = 0; bit < 8; bit++)
                                if (on.Contains(address * 16 + n * 8 + bit)) reply[3 + n] |= (byte)(1 << bit);
                        port.Write(reply, 0, reply.Length);
                        message.Clear();
                    }
                    else if (message.Count == 3 + message[2])
                    {
                        Console.WriteLine("write 0x" + message[1].ToString("X2") + ": " + BitConverter.ToString(message.ToArray(), 3));
                        message.Clear();
                    }
                }
            }
        }
    }
}
