/*
 * Value holders for I2CManager's requests, checked when built: both need a 7-bit address from 0 to
 * 127; a read needs a count of at least 1, and a write needs at least one data byte.
 */
using System;

namespace TallaTec
{
    class I2CReadCommand
    {
        public int address;
        public int count;

        public I2CReadCommand(int address, int count)
        {
            if (address < 0 || address > 127) throw new ArgumentException("I2C address out of range (0..127): " + address);
            if (count < 1) throw new ArgumentException("An I2C read needs at least one byte.");
            this.address = address;
            this.count = count;
        }
    }

    class I2CWriteCommand
    {
        public int address;
        /// <summary>
        /// Each value is cast to byte when sent, so only its low 8 bits go out: 300 is sent as 44.
        /// </summary>
        public int[] data;

        public I2CWriteCommand(int address, int[] data)
        {
            if (address < 0 || address > 127) throw new ArgumentException("I2C address out of range (0..127): " + address);
            if (data == null || data.Length == 0) throw new ArgumentException("An I2C write needs at least one byte.");
            this.address = address;
            this.data = data;
        }
    }

    class I2CPackedRecievedEventArgs : EventArgs
    {
    }
}
