/*
 * Checks the registry writes Cockpit makes from switch scans and from its direct handlers, as
 * recorded by TestHub. The tests rely on TestHub.Writes returning only the writes made since its
 * previous call. xUnit builds a new instance for each test, and its constructor re-initializes
 * PeltaFen and sets the static engine type back to Piston.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SolvoRio;
using TallaTec;
using VFCockpitSOLOGA;
using Xunit;

namespace Tests
{
    public class CockpitTests
    {
        /// <summary>
        /// This manager never opens a port, so any path that sends to the board would throw
        /// InvalidOperationException from writePort.
        /// </summary>
        readonly Cockpit cockpit = new Cockpit(null, new I2CManager());

        public CockpitTests()
        {
            TestHub.ReceiverPort();
            PeltaFen.initialize(65536, 0);
            TestHub.Received();
            // AircraftEngine is static, so it must be reset here after the test that switches it
            // to Turboprop.
            VFCockpit.AircraftEngine = VFCockpit.AircraftType.Piston;
        }

        /// <summary>A full scan of the 32 inputs with the given keys on.</summary>
        static Dictionary<int, int> Inputs(params int[] on)
        {
            var inputs = new Dictionary<int, int>();
            foreach (int row in new[] { 0x710, 0x730, 0x750, 0x770 })
                for (int key = row; key < row + 8; key++) inputs[key] = on.Contains(key) ? 1 : 0;
            return inputs;
        }

        /// <summary>The data of the last write to the offset that doActions sent, or null.</summary>
        byte[] Act(Dictionary<int, int> now, Dictionary<int, int> before, int offset)
        {
            cockpit.doActions(now, before);
            // LastOrDefault gives null when no write to the offset was made, which is what the
            // Assert.Null checks look for.
            return TestHub.Writes().Where(w => w.Key == offset).Select(w => w.Value).LastOrDefault();
        }

        [Fact]
        public void MasterBatteryAndLightsMask()
        {
            cockpit.doActions(Inputs(0x712, 0x753, 0x754), Inputs());
            var writes = TestHub.Writes();
            Assert.Contains(writes, w => w.Key == 12546 && w.Value.SequenceEqual(new byte[] { 1 }));
            Assert.Contains(writes, w => w.Key == 3340 && w.Value.SequenceEqual(new byte[] { 17, 0 }));
            Assert.Contains(writes, w => w.Key == 11904 && w.Value.SequenceEqual(new byte[] { 0, 0, 0, 0 }));
        }

        [Fact]
        public void APartialFirstScanDoesNothing()
        {
            // An empty dictionary as the previous scan, with a full current one, must produce no
            // writes at all.
            cockpit.doActions(Inputs(0x712), new Dictionary<int, int>());
            Assert.Empty(TestHub.Writes());
        }

        [Fact]
        public void EngineTypePicksThePistonOrTurbopropMeaningOfTheSameKeys()
        {
            cockpit.doActions(Inputs(0x714, 0x776), Inputs());
            var piston = TestHub.Writes();
            // Last is used because several writes to 2194 can occur in one call; only the final
            // one is checked.
            Assert.Equal(new byte[] { 2, 0 }, piston.Last(w => w.Key == 2194).Value);
            Assert.Contains(piston, w => w.Key == 14320 && w.Value.SequenceEqual(BitConverter.GetBytes(1.0)));
            Assert.DoesNotContain(piston, w => w.Key == 9272);

            VFCockpit.AircraftEngine = VFCockpit.AircraftType.Turboprop;
            cockpit.doActions(Inputs(0x714, 0x776), Inputs());
            var turboprop = TestHub.Writes();
            Assert.Contains(turboprop, w => w.Key == 2194 && w.Value.SequenceEqual(new byte[] { 1, 0 }));
            Assert.Contains(turboprop, w => w.Key == 9272 && w.Value.SequenceEqual(new byte[] { 1, 0, 0, 0 }));
            Assert.DoesNotContain(turboprop, w => w.Key == 14320);
        }

        [Fact]
        public void LandingGearNeedsBatteryVoltageAndMasterBattery()
        {
            PeltaFen.Write(10292, 24.0);
            cockpit.readConnectHub();
            // 0xFF, 0x3F, 0, 0 is 16383 as a little-endian int. The same keys without 0x712 give
            // no gear write.
            Assert.Equal(new byte[] { 0xFF, 0x3F, 0, 0 }, Act(Inputs(0x712, 0x773), Inputs(), 3048));
            Assert.Null(Act(Inputs(0x773), Inputs(), 3048));
            // Standby ARM powers the battery bus, but the gear still follows the real switch.
            cockpit.electricalSwitches(1, 0, 0, 0, 0);
            TestHub.Received();
            cockpit.landingGear(1);
            Assert.DoesNotContain(TestHub.Writes(), w => w.Key == 3048);

            // With 12.0 instead of 24.0 at 10292, the same keys give no gear write.
            PeltaFen.Write(10292, 12.0);
            cockpit.readConnectHub();
            Assert.Null(Act(Inputs(0x712, 0x773), Inputs(), 3048));
        }

        [Fact]
        public void FlapsMoveOneDetentPerPress()
        {
            PeltaFen.Write(15354, (short)1638);
            PeltaFen.Write(3036, 3276);
            cockpit.readConnectHub();
            // One press from 3276 moves one step of 1638, giving 3276 + 1638 = 4914. A key held in
            // both scans writes nothing. The other key steps down from 3276 to 1638.
            Assert.Equal(BitConverter.GetBytes((short)4914), Act(Inputs(0x775), Inputs(), 3036));
            Assert.Null(Act(Inputs(0x775), Inputs(0x775), 3036));
            Assert.Equal(BitConverter.GetBytes((short)1638), Act(Inputs(0x774), Inputs(0x775), 3036));

            PeltaFen.Write(3036, 1000);
            // Steps clamp at the ends: 1000 − 1638 gives 0, and 16000 + 1638 gives 16383.
            Assert.Equal(new byte[] { 0, 0 }, Act(Inputs(0x774), Inputs(), 3036));
            PeltaFen.Write(3036, 16000);
            Assert.Equal(BitConverter.GetBytes((short)16383), Act(Inputs(0x775), Inputs(), 3036));
        }

        [Fact]
        public void GearLedsFollowTheSimulatorsGearLegs()
        {
            var manager = new I2CManager();
            using (var board = new SerialBoard())
            {
                manager.InitSerialPort(SerialBoard.AppEnd, 57600, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
                try
                {
                    PeltaFen.Write(10292, 24.0);
                    foreach (int leg in new[] { 3052, 3056, 3060 }) PeltaFen.Write(leg, 16383);
                    cockpit.masterBat(1);
                    cockpit.readConnectHub();
                    cockpit.setLandingGearLeds(manager, 0x20);
                    // The board end receives 'W' (0x57), address 0x20, a count of 1 and the data
                    // byte 0xF1, the framing that sendI2CWriteCommand builds.
                    Assert.Equal(new byte[] { 0x57, 0x20, 1, 0xF1 }, board.Read(4));
                }
                finally
                {
                    // Dispose stops the reader thread before the using block disposes the board.
                    manager.Dispose();
                }
            }
        }

        [Fact]
        public void HeldTrimButtonStepsAgainOnceTheTimerHasRun()
        {
            cockpit.rudderTrim(1, 0);
            Assert.Equal(BitConverter.GetBytes((short)-409), TestHub.Writes().Single(w => w.Key == 3076).Value);
            // A second call right away writes nothing; after 300 ms the step of −409 repeats.
            cockpit.rudderTrim(1, 0);
            Assert.Empty(TestHub.Writes());
            System.Threading.Thread.Sleep(300);
            cockpit.rudderTrim(1, 0);
            Assert.Single(TestHub.Writes(), w => w.Key == 3076);
        }

        bool SimChangeDetected()
        {
            // Reads a private field by reflection, so renaming that field breaks these tests at
            // run time, not at compile time.
            return (bool)typeof(Cockpit).GetField("SimChangeDetected", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cockpit);
        }

        [Fact]
        public void SimChangeDetectionLatchesOnPauseReleaseMenuCloseAndAircraftChange()
        {
            // 612 going from 1 to 0 sets the flag, and the flag stays set when 612 returns to 1.
            PeltaFen.Write(612, (ushort)1);
            cockpit.readConnectHub();
            Assert.False(SimChangeDetected());
            PeltaFen.Write(612, (ushort)0);
            cockpit.readConnectHub();
            Assert.True(SimChangeDetected());
            PeltaFen.Write(612, (ushort)1);
            cockpit.readConnectHub();
            Assert.True(SimChangeDetected());

            // A new CockpitTests gives a fresh Cockpit and re-initializes PeltaFen, so each case
            // starts on its own; this instance's cockpit is not used after this point.
            var menu = new CockpitTests();
            PeltaFen.Write(13157, (byte)1);
            menu.cockpit.readConnectHub();
            PeltaFen.Write(13157, (byte)0);
            menu.cockpit.readConnectHub();
            Assert.True(menu.SimChangeDetected());

            var aircraft = new CockpitTests();
            PeltaFen.Write(13052, (ushort)5);
            aircraft.cockpit.readConnectHub();
            Assert.True(aircraft.SimChangeDetected());
        }
    }
}
