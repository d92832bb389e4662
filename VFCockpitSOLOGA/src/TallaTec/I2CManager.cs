/*
 * Shares the latest state of every input bit between the serial reader thread and its callers. A
 * caller registers read commands, then calls sendI2CReadComands to start a cycle. The thread
 * started by InitSerialPort parses replies byte by byte, fills inputsStatus, and raises
 * I2CPackedRecieved when the last pending address answers; getInputsStatus then gives a snapshot.
 * thisLock guards the pending set, the reply buffer and the input map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace TallaTec
{
    /// <summary>
    /// Talks to the I2C board over a serial port. A read request is 'R', address, byte count; the
    /// board answers 'D', address, byte count, the data bytes, and bit b of data byte i becomes input
    /// key address*16 + i*8 + b. A write is 'W', address, byte count, the bytes. The port is read on
    /// a background thread, since Mono never raises DataReceived.
    /// </summary>
    class I2CManager
    {
        /// <summary>
        /// Raised on the reader thread, not on the caller's thread, and only after the lock is
        /// released.
        /// </summary>
        public event EventHandler<I2CPackedRecievedEventArgs> I2CPackedRecieved;

        private SerialPort port;
        private Thread readThread;
        private volatile bool running = false;
        private object thisLock = new object();

        /// <summary>
        /// Empty until setI2CReadComands is called; with no commands, a cycle writes an empty
        /// datagram and never raises the event.
        /// </summary>
        private I2CReadCommand[] readCommands = new I2CReadCommand[0];
        private HashSet<int> pendingAddresses = new HashSet<int>();
        /// <summary>
        /// Maps each input key to 0 or 1. Keys are never removed, so an address that stops
        /// answering keeps its last bits.
        /// </summary>
        private Dictionary<int, int> inputsStatus = new Dictionary<int, int>();
        private List<byte> reply = new List<byte>();

        public string findSerialPort()
        {
            string[] ports = SerialPort.GetPortNames();
            return ports.Length > 0 ? ports[ports.Length - 1] : "";
        }

        public void InitSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            port = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
            // The 100 ms timeout makes readPort wake up regularly to check running.
            port.ReadTimeout = 100;
            port.Open();
            running = true;
            readThread = new Thread(readPort);
            readThread.IsBackground = true;
            readThread.Start();
        }

        public void setI2CReadComands(I2CReadCommand[] commands)
        {
            readCommands = commands;
        }

        /// <summary>
        /// Starts a read cycle: one request per registered command. The cycle is complete when every
        /// address has answered.
        /// </summary>
        public void sendI2CReadComands()
        {
            List<byte> datagram = new List<byte>();
            lock (thisLock)
            {
                // Replies still arriving from an earlier cycle store their bits, but they count
                // toward completion only if their address is pending again.
                pendingAddresses.Clear();
                foreach (I2CReadCommand command in readCommands)
                {
                    pendingAddresses.Add(command.address);
                    datagram.AddRange(new byte[] { (byte)'R', (byte)command.address, (byte)command.count });
                }
            }
            writePort(datagram.ToArray());
        }

        public void sendI2CWriteCommand(I2CWriteCommand command)
        {
            byte[] datagram = new byte[command.data.Length + 3];
            datagram[0] = (byte)'W';
            datagram[1] = (byte)command.address;
            datagram[2] = (byte)command.data.Length;
            for (int i = 0; i < command.data.Length; i++) datagram[i + 3] = (byte)command.data[i];
            writePort(datagram);
        }

        private void writePort(byte[] datagram)
        {
            if (port == null || !port.IsOpen) throw new InvalidOperationException("The serial port is not open.");
            port.Write(datagram, 0, datagram.Length);
        }

        public Dictionary<int, int> getInputsStatus()
        {
            lock (thisLock)
            {
                // Returns a copy, so callers can iterate it while the reader thread keeps updating
                // the map.
                return new Dictionary<int, int>(inputsStatus);
            }
        }

        public void clearPort()
        {
            lock (thisLock)
            {
                // Dropping a half-read reply makes the parser wait for the next 'D'.
                reply.Clear();
            }
            if (port != null && port.IsOpen)
            {
                port.DiscardInBuffer();
                port.DiscardOutBuffer();
            }
        }

        public static int getIntFromBitArray(BitArray bitArray)
        {
            int value = 0;
            for (int i = 0; i < bitArray.Count; i++)
                if (bitArray[i]) value += 1 << i;
            return value;
        }

        public void Dispose()
        {
            // running is cleared first, so the read that fails on the closed port ends the loop
            // instead of retrying; Join waits at most 500 ms.
            running = false;
            if (port != null) port.Close();
            if (readThread != null) readThread.Join(500);
        }

        private void readPort()
        {
            byte[] buffer = new byte[256];
            while (running)
            {
                int count;
                try
                {
                    count = port.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    // Other errors, such as a closed port, pause 50 ms between retries unless the
                    // manager is shutting down.
                    if (running) Thread.Sleep(50);
                    continue;
                }
                for (int i = 0; i < count; i++) receiveByte(buffer[i]);
            }
        }

        private void receiveByte(byte data)
        {
            bool cycleComplete = false;
            lock (thisLock)
            {
                // Bytes outside a reply are skipped until the next 'D'.
                if (reply.Count == 0 && data != (byte)'D') return;
                reply.Add(data);
                // reply[2] is the byte count, so a reply is complete at 3 + count bytes, e.g. 5
                // bytes for a count of 2.
                if (reply.Count < 3 || reply.Count < 3 + reply[2]) return;

                int address = reply[1];
                for (int i = 0; i < reply[2]; i++)
                    for (int bit = 0; bit < 8; bit++)
                        inputsStatus[address * 16 + i * 8 + bit] = (reply[3 + i] >> bit) & 1;
                reply.Clear();
                // Only the reply that removes the last pending address completes the cycle;
                // repeated and unrequested addresses update their bits without raising the event.
                cycleComplete = pendingAddresses.Remove(address) && pendingAddresses.Count == 0;
            }
            if (cycleComplete && I2CPackedRecieved != null)
                I2CPackedRecieved(this, new I2CPackedRecievedEventArgs());
        }
    }
}
