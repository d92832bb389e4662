/*
 * Opens the serial port named in SERIAL_BOARD at 57600 baud, 8 data bits, no parity, one stop bit,
 * and offers blocking reads and writes on it. Answer starts a background thread that replies to
 * each 3-byte request 'R', start, count with 'D', start, count, followed by count bytes whose bits
 * mark which inputs in the given set are on. Dispose stops that thread before closing the port.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The tests' end of the virtual serial line (stubs/serial-line.sh gives its name in SERIAL_BOARD).
    /// </summary>
    class SerialBoard : IDisposable
    {
        public static readonly string AppEnd = Environment.GetEnvironmentVariable("SERIAL_APP");
        public readonly SerialPort Port;
        Thread answering;
        volatile bool running;

        public SerialBoard()
        {
            Port = new SerialPort(Environment.GetEnvironmentVariable("SERIAL_BOARD"), 57600, Parity.None, 8, StopBits.One);
            Port.ReadTimeout = 2000;
            Port.Open();
            // Drops bytes already waiting, so stale traffic cannot shift the framing of the first
            // request.
            Port.DiscardInBuffer();
        }

        public byte[] Read(int count)
        {
            var bytes = new byte[count];
            // Port.Read may return fewer bytes than asked for, so this loops until count bytes
            // arrive; a silent line throws after the 2000 ms timeout.
            for (int n = 0; n < count;) n += Port.Read(bytes, n, count - n);
            return bytes;
        }

        public void Write(params byte[] bytes)
        {
            Port.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Answers every read request as the panel board would, with the given inputs on.</summary>
        public void Answer(HashSet<int> on)
        {
            running = true;
            answering = new Thread(() =>
            {
                while (running)
                {
                    byte[] request;
                    // A timeout only goes back to checking running, which lets Dispose end the
                    // loop.
                    try { request = Read(3); } catch (Exception) { continue; }
                    if (request[0] != 'R') continue;
                    var reply = new byte[3 + request[2]];
                    reply[0] = (byte)'D';
                    reply[1] = request[1];
                    reply[2] = request[2];
                    for (int i = 0; i < request[2]; i++)
                        for (int bit = 0; bit < 8; bit++)
                            if (on.Contains(request[1] * 16 + i * 8 + bit)) reply[3 + i] |= (byte)(1 << bit);
                    Write(reply);
                }
            }) { IsBackground = true };
            answering.Start();
        }

        public void Dispose()
        {
            running = false;
            // Waits up to 3000 ms, longer than one 2000 ms read timeout.
            if (answering != null) answering.Join(3000);
            Port.Close();
        }
    }
}
