/*
 * Tests I2CManager against a SerialBoard that plays the device at the other end of a serial link.
 * The board reads the request frames the manager writes and writes reply frames back. A read cycle
 * sends one 0x52 frame per configured address, and each reply is 0x44, address, count and data.
 * The manager raises I2CPackedRecieved once every address has answered.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using TallaTec;
using Xunit;

namespace Tests
{
    public class PanelTests : IDisposable
    {
        readonly SerialBoard board = new SerialBoard();
        readonly I2CManager manager = new I2CManager();
        int cycles = 0;

        public PanelTests()
        {
            // Counted with Interlocked because the test thread reads cycles while replies are
            // being handled.
            manager.I2CPackedRecieved += (sender, e) => Interlocked.Increment(ref cycles);
            manager.InitSerialPort(SerialBoard.AppEnd, 57600, Parity.None, 8, StopBits.One);
            manager.setI2CReadComands(new[]
            {
                new I2CReadCommand(0x71, 1), new I2CReadCommand(0x73, 1), new I2CReadCommand(0x75, 1), new I2CReadCommand(0x77, 1)
            });
        }

        public void Dispose()
        {
            manager.Dispose();
            board.Dispose();
        }

        [Fact]
        public void ReadCycleRequestsEachAddressAndRaisesOneEventWhenAllAnswered()
        {
            manager.sendI2CReadComands();
            Assert.Equal(new byte[] { 0x52, 0x71, 1, 0x52, 0x73, 1, 0x52, 0x75, 1, 0x52, 0x77, 1 }, board.Read(12));

            board.Write(0x44, 0x71, 1, 0x04);
            board.Write(0x44, 0x73, 1, 0x80);
            board.Write(0x44, 0x75, 1, 0x00);
            // No event yet, because 0x77 has not answered.
            Thread.Sleep(300);
            Assert.Equal(0, cycles);
            board.Write(0x44, 0x77, 1, 0x20);
            TestHub.WaitFor(() => cycles == 1);

            // Each input is keyed as address times 16 plus bit, so 4 addresses of 8 bits give 32
            // keys. 0x04 from 0x71 sets 0x712, 0x80 from 0x73 sets 0x737 and 0x20 from 0x77 sets
            // 0x775.
            var inputs = manager.getInputsStatus();
            Assert.Equal(32, inputs.Count);
            Assert.Equal(1, inputs[0x712]);
            Assert.Equal(1, inputs[0x737]);
            Assert.Equal(1, inputs[0x775]);
            Assert.Equal(0, inputs[0x710]);
            Assert.Equal(3, inputs.Values.Sum());
            // The count stays at one, because no cycle repeats without a new sendI2CReadComands
            // call.
            Thread.Sleep(200);
            Assert.Equal(1, cycles);
        }

        [Fact]
        public void ClearPortDropsAHalfReadReply()
        {
            manager.sendI2CReadComands();
            board.Read(12);
            // Only the header of a reply arrives. clearPort discards it, so the full 0x73 reply
            // that follows is parsed from its own start and 0x710 never appears.
            board.Write(0x44, 0x71);
            Thread.Sleep(300);
            manager.clearPort();
            board.Write(0x44, 0x73, 1, 0x01);
            TestHub.WaitFor(() => manager.getInputsStatus().ContainsKey(0x730));
            Assert.Equal(1, manager.getInputsStatus()[0x730]);
            Assert.False(manager.getInputsStatus().ContainsKey(0x710));
        }

        [Fact]
        public void WriteCommandGoesOnTheLine()
        {
            // Element 0 of the BitArray is the lowest bit, so elements 1, 2 and 7 give 0x02 + 0x04
            // + 0x80 = 0x86.
            var leds = new BitArray(new[] { false, true, true, false, false, false, false, true });
            manager.sendI2CWriteCommand(new I2CWriteCommand(0x20, new[] { I2CManager.getIntFromBitArray(leds), 0xFF }));
            Assert.Equal(new byte[] { 0x57, 0x20, 2, 0x86, 0xFF }, board.Read(5));
        }

        [Fact]
        public void BadCommandsAndAClosedPortAreRejected()
        {
            // Both -1 and 128 are refused as addresses, as are a zero count and empty write data.
            // Sending on a manager whose port was never opened throws.
            Assert.Throws<ArgumentException>(() => new I2CReadCommand(128, 1));
            Assert.Throws<ArgumentException>(() => new I2CReadCommand(-1, 1));
            Assert.Throws<ArgumentException>(() => new I2CReadCommand(0x71, 0));
            Assert.Throws<ArgumentException>(() => new I2CWriteCommand(0x20, new int[0]));
            Assert.Throws<InvalidOperationException>(() => new I2CManager().sendI2CReadComands());
        }
    }
}
