/*
 * Drives the static PeltaFen registry and the receivers through TestHub, which sends packets to
 * their ports and collects what they send back. The registry is shared by every test, so the
 * constructor reinitializes it and the registry test restores it in finally. Receiver tests poll
 * with TestHub.WaitFor because packets are handled asynchronously.
 */
using System;
using System.Text;
using SolvoRio;
using SolvoRio.Models.General;
using SolvoRio.Network;
using SolvoRio.Network.v20;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        public LibraryTests()
        {
            PeltaFen.initialize(65536, 0);
        }

        [Fact]
        public void RegistryRoundTripsTypedValuesBitsAndDirectWritesWithPadding()
        {
            try
            {
                PeltaFen.initialize(1024, 5);
                PeltaFen.setPaddingData(new byte[] { 9, 9, 9, 9 });
                PeltaFen.Write(10, 2.5);
                PeltaFen.Write(20, (short)-2);
                PeltaFen.Write(30, 123456789);
                double d = 0; short s = 0; int i = 0;
                PeltaFen.Read(10, ref d);
                PeltaFen.Read(20, ref s);
                PeltaFen.Read(30, ref i);
                Assert.Equal(2.5, d);
                Assert.Equal(-2, s);
                Assert.Equal(123456789, i);
                // getAll returns the four padding bytes first, so every logical offset appears
                // four places later: the int written at 30 is found in all[34] to all[37].
                byte[] all = PeltaFen.getAll();
                Assert.Equal(new byte[] { 9, 9, 9, 9 }, new[] { all[0], all[1], all[2], all[3] });
                Assert.Equal(BitConverter.GetBytes(123456789), new[] { all[34], all[35], all[36], all[37] });

                // Bit writes change one bit of the byte in place: 0x81 with bit 3 set gives 0x89,
                // and clearing bit 0 then gives 0x88.
                PeltaFen.Write(40, (byte)0x81);
                PeltaFen.Write(40, 3, true);
                PeltaFen.Write(40, 0, false);
                byte b = 0;
                PeltaFen.Read(40, ref b);
                Assert.Equal(0x88, b);

                // WriteDirect addresses the raw buffer that includes the padding, so bytes written
                // at 50 show at all[50] yet are read back at logical offset 46, which is 50 minus
                // the four padding bytes.
                PeltaFen.WriteDirect(50, new byte[] { 7, 8 });
                Assert.Equal(new byte[] { 7, 8 }, new[] { PeltaFen.getAll()[50], PeltaFen.getAll()[51] });
                Assert.Equal(new byte[] { 7, 8 }, PeltaFen.Read(46, 2));

                // A reset clears the values and keeps the padding.
                PeltaFen.reset();
                // The second reset checks that repeating it is harmless, and the write at 30
                // landing at 34 proves the four-byte shift is still in place.
                PeltaFen.reset();
                PeltaFen.Write(30, 5);
                Assert.Equal(0, PeltaFen.getAll()[50]);
                Assert.Equal(5, PeltaFen.getAll()[34]);
            }
            finally
            {
                // Restores a full-size registry for the other tests even when an assertion above
                // fails.
                PeltaFen.initialize(65536, 1);
            }
        }

        [Fact]
        public void ReceiverPutsDataInTheRegistryAndTakesInstructions()
        {
            int port = TestHub.ReceiverPort();
            // The bytes 0xBC, 0x02 and 0x00, 0x32 match the offset 0x2BC and the value 0x3200 that
            // the wait expects, each low byte first.
            TestHub.Send(port, new byte[] { 0, 0xBC, 0x02, 0x00, 0x32, 0, 0 });
            int airspeed = 0;
            TestHub.WaitFor(() => { PeltaFen.Read(0x2BC, ref airspeed); return airspeed == 0x3200; });
            TestHub.WaitFor(() => Cockpit.estatConnexio == 1);

            // loadScreen is cleared first so the wait can only pass on the new instruction, which
            // goes to the port two above the data port.
            Cockpit.loadScreen = false;
            TestHub.Send(port + 2, Encoding.ASCII.GetBytes("01:PANEL2"));
            TestHub.WaitFor(() => Cockpit.loadScreen);
            Assert.Equal("PANEL2", Cockpit.loadScreenName);

            Cockpit.loadScreen = false;
            TestHub.Send(port + 2, Encoding.ASCII.GetBytes("MAIN"));
            TestHub.WaitFor(() => Cockpit.loadScreen);
            Assert.Equal("MAIN", Cockpit.loadScreenName);

            TestHub.Send(port + 2, Encoding.ASCII.GetBytes("02:1"));
            TestHub.WaitFor(() => Cockpit.topMostChange && Cockpit.topMostValue);
            // Cleared so the next wait sees only the change caused by "02:0".
            Cockpit.topMostChange = false;
            TestHub.Send(port + 2, Encoding.ASCII.GetBytes("02:0"));
            TestHub.WaitFor(() => Cockpit.topMostChange && !Cockpit.topMostValue);

            // With no data for over a second the connection drops.
            TestHub.WaitFor(() => Cockpit.estatConnexio == 0);
        }

        [Fact]
        public void ReceiverSendsWritesAndTheSubscriptionToTheHub()
        {
            TestHub.ReceiverPort();
            // Drains packets already collected, so received[0] is the write made below.
            TestHub.Received();
            VFReceiver.sendWrite(12546, new byte[] { 1 });
            VFReceiver.updateSubscription();
            var received = TestHub.Received();
            // 12546 is 0x3102, sent as 0x02, 0x31 low byte first after three leading bytes and
            // followed by the data byte 1. The subscription packet that comes next starts with 1.
            Assert.Equal(new byte[] { 2, 0, 0, 0x02, 0x31, 1 }, received[0]);
            Assert.Equal(1, received[1][0]);
        }

        [Fact]
        public void LegacyReceiverWritesTheValueAtItsHexOffset()
        {
            ReceiverLegacy.start(55012);
            try
            {
                // The offset is given in hex, 02BC, and the value in decimal, 12800, which the
                // test reads back as a short at 0x2BC.
                TestHub.Send(55012, Encoding.ASCII.GetBytes("x!02BC|4|02BC|12800|s"));
                short value = 0;
                TestHub.WaitFor(() => { PeltaFen.Read(0x2BC, ref value); return value == 12800; });
            }
            finally
            {
                ReceiverLegacy.stop();
            }
        }
    }
}
