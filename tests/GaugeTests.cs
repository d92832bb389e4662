/*
 * Tests the gauge models by writing raw values into the PeltaFen registry, running each model's
 * static updateValues and update, and comparing the public needle fields with the stated numbers.
 * update eases only toward what the last updateValues read, so both run every cycle, in that
 * order. The models keep their state in static fields, which the constructor does not reset, so a
 * test's first cycle starts from wherever earlier tests left a model. For that reason, Eases
 * measures its one-step check from the current value.
 */
using System;
using SolvoRio;
using SolvoRio.Models.General;
using SolvoRio.Models.VellaFen;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each gauge model through updateValues and update, with the worked examples of its comments.
    /// </summary>
    public class GaugeTests
    {
        public GaugeTests()
        {
            // Only the registry is reset here; the models' static needle values carry over between
            // tests.
            PeltaFen.initialize(65536, 0);
        }

        /// <summary>
        /// One cycle moves the needle 1/divisor of the way to the target; enough cycles settle it there.
        /// </summary>
        static void Eases(Func<double> actual, double target, double divisor, Action updateValues, Action update, int cycles = 400)
        {
            // Worked example: going from 0 toward 90.112 with divisor 8, one cycle must give
            // 11.264.
            double before = actual();
            updateValues();
            update();
            Assert.Equal(before + (target - before) / divisor, actual(), 0.01);
            // With divisor 8, the default 400 cycles leave a gap of (7/8)^400 of the start, far
            // below the tolerance; slower models pass more cycles.
            Settle(updateValues, update, cycles);
            Assert.Equal(target, actual(), 0.01);
        }

        static void Settle(Action updateValues, Action update, int cycles = 400)
        {
            for (int i = 0; i < cycles; i++)
            {
                updateValues();
                update();
            }
        }

        /// <summary>
        /// Sets the fuel pump byte and runs the annunciator once. The pump-dependent tests below
        /// call this first because Anunciator.BoostPump is static and would otherwise keep an
        /// earlier test's state.
        /// </summary>
        static void BoostPump(byte on)
        {
            PeltaFen.Write(0x3104, on);
            Anunciator.updateValues();
            Anunciator.update();
        }

        [Fact]
        public void ADF_NeedleAndCardTakeTheShortWayAcrossNorth()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(3178, (short)16384);
            PeltaFen.Write(3180, (short)90);
            Eases(() => ADF.angleActualAdfAgulla, 90.112, 8, ADF.updateValues, ADF.update);
            // 90 at 3180 gives an OBS card of 360 − 90 = 270.
            Assert.Equal(270, ADF.angleActualObs, 0.01);

            PeltaFen.Write(3178, (short)-1818);
            Settle(ADF.updateValues, ADF.update);
            // −1818 settles just under north, at 350.001. +1818 is then about 20 degrees ahead
            // across north, so one cycle moves 20 / 8 = 2.5 to 352.5 instead of going back round.
            Assert.Equal(350.001, ADF.angleActualAdfAgulla, 0.01);
            PeltaFen.Write(3178, (short)1818);
            Settle(ADF.updateValues, ADF.update, 1);
            Assert.Equal(352.5, ADF.angleActualAdfAgulla, 0.01);

            PeltaFen.Write(0x281C, 0);
            Settle(ADF.updateValues, ADF.update, 1);
            // With 0x281C cleared, the test line reports 0 at its start.
            Assert.StartsWith("ADF: 0 ", new ADF().test());
        }

        [Fact]
        public void Airspeed_EachFaceHasItsScale()
        {
            // 12800 is 100 × 128, so the registry holds 128 units per knot, and the test line
            // reports 100.
            PeltaFen.Write(700, 12800);
            Eases(() => Airspeed.angleActualCessna172Agulla1, 168, 8, Airspeed.updateValues, Airspeed.update);
            Assert.Equal(168, Airspeed.angleActualCessna182Agulla1, 0.01);
            Assert.Equal(168, Airspeed.angleActualMooneyAgulla1, 0.01);
            Assert.Equal(168, Airspeed.angleActualGenericAgulla1, 0.01);
            Assert.Equal(45, Airspeed.angleActualGeneric400Agulla1, 0.01);
            Assert.Equal(19, Airspeed.angleActualGeneric600Agulla1, 0.01);
            Assert.Equal(111.4, Airspeed.angleActualBaron58Agulla1, 0.01);
            Assert.Equal(195.4, Airspeed.angleActualEagletp92, 0.01);
            // The radian copy of the Cessna 172 needle is 168 × π / 180 ≈ 2.932.
            Assert.Equal(168 * Math.PI / 180, Airspeed.angleActualCessna172Agulla1Rad, 0.001);
            Assert.StartsWith("Airspeed: 100 ", new Airspeed().test());

            // 400 knots is beyond every face, so each needle stops at its face's end value.
            PeltaFen.Write(700, 400 * 128);
            Settle(Airspeed.updateValues, Airspeed.update);
            Assert.Equal(330, Airspeed.angleActualCessna172Agulla1, 0.01);
            Assert.Equal(322, Airspeed.angleActualGeneric400Agulla1, 0.01);
            Assert.Equal(224.8, Airspeed.angleActualGeneric600Agulla1, 0.01);
            Assert.Equal(330, Airspeed.angleActualBaron58Agulla1, 0.01);
            Assert.Equal(345, Airspeed.angleActualEagletp92, 0.01);

            // The Baron's scale rises without a step back at 40 and 135 knots.
            foreach (var point in new[] { Tuple.Create(40, 10.0), Tuple.Create(135, 170.55), Tuple.Create(260, 328.675) })
            {
                PeltaFen.Write(700, point.Item1 * 128);
                Settle(Airspeed.updateValues, Airspeed.update);
                Assert.Equal(point.Item2, Airspeed.angleActualBaron58Agulla1, 0.01);
            }
        }

        [Fact]
        public void Altimeter_NeedlesAndPressureCards()
        {
            // 1000 at 0x3324 turns the fastest needle one full turn, 360, and each slower needle
            // moves a tenth as far: 36, then 3.6.
            PeltaFen.Write(0x3324, 1000);
            PeltaFen.Write(0x0330, (short)(1013 * 16));
            // With divisor 2, the first cycle lands halfway, at 180 when starting from 0.
            Eases(() => Altimeter.angleActualAgulla3, 360, 2, Altimeter.updateValues, Altimeter.update);
            Assert.Equal(36, Altimeter.angleActualAgulla2, 0.01);
            Assert.Equal(3.6, Altimeter.angleActualAgulla1, 0.01);
            // A pressure of 1013 × 16 gives 234 on the hPa card and 178.6 on the other card,
            // checked to 0.1.
            Assert.Equal(234, Altimeter.angleActualQnhHpa, 0.01);
            Assert.Equal(178.6, Altimeter.angleActualQnh, 0.1);
        }

        [Fact]
        public void AltLoad_ScalesBothAlternators()
        {
            PeltaFen.Write(0x2888, 10.0);
            PeltaFen.Write(0x2898, 20.0);
            // Both alternators use the same factor: 10 gives 13 and 20 gives 26.
            Eases(() => AltLoad.angleActualAltL, 13, 8, AltLoad.updateValues, AltLoad.update);
            Assert.Equal(26, AltLoad.angleActualAltR, 0.01);
        }

        [Fact]
        public void AMP_ClampsToPlusMinus46()
        {
            // −30 gives −15, half the input, while 100 stops at the 46 limit.
            PeltaFen.Write(0x282C, 100.0);
            Eases(() => AMP.angleActualAmp, 46, 8, AMP.updateValues, AMP.update);
            PeltaFen.Write(0x282C, -30.0);
            Eases(() => AMP.angleActualAmp, -15, 8, AMP.updateValues, AMP.update);
        }

        [Fact]
        public void Anunciator_BoostPumpFollowsTheFuelPumpSwitch()
        {
            BoostPump(1);
            Assert.Equal(Anunciator.Estats.on, Anunciator.BoostPump);
            Assert.True(Anunciator.loaded);
            BoostPump(0);
            Assert.Equal(Anunciator.Estats.off, Anunciator.BoostPump);
        }

        [Fact]
        public void Attitude_PitchBankAndCentreIndicator()
        {
            PeltaFen.Write(0x2F70, 15.0);
            PeltaFen.Write(0x2F78, 0.0);
            PeltaFen.Write(0x5001, (byte)128);
            PeltaFen.Write(0x2ee0, 1);
            // Divisor 3: a pitch of 15 targets 0.5, which is 1/30 per degree, and the first cycle
            // covers a third of the gap.
            Eases(() => Attitude.posicioActualPitchY, 0.5, 3, Attitude.updateValues, Attitude.update);
            Assert.Equal(0, Attitude.posicioActualPitchX, 0.001);
            // 128 at 0x5001 puts the centre indicator at 20, and 1 at 0x2ee0 turns the flight
            // director on.
            Assert.Equal(20, Attitude.posicioIndicadorCentralActual, 0.01);
            Assert.True(Attitude.flightDirectorActive);

            // Without a fresh read, update moves nothing.
            PeltaFen.Write(0x2F70, -15.0);
            Attitude.update();
            Assert.Equal(0.5, Attitude.posicioActualPitchY, 0.01);

            // A bank of -30 is folded to 330 and reached through north.
            PeltaFen.Write(0x2F78, -30.0);
            Attitude.updateValues();
            Attitude.update();
            // From 0, the short way to 330 is −30, and one third of it gives 350.
            Assert.Equal(350, Attitude.angleActualBank, 0.01);
            Settle(Attitude.updateValues, Attitude.update);
            Assert.Equal(330, Attitude.angleActualBank, 0.01);
        }

        [Fact]
        public void Attitude2_RotatesPitchByBankAndSetsTheFlightDirectorFlag()
        {
            PeltaFen.Write(0x2f70, 10.0);
            PeltaFen.Write(0x2f78, 90.0);
            PeltaFen.Write(0x2ee0, 1);
            // A pitch of 10 rotated by a bank of 90 moves from Y to X: X settles at −10, Y at 0,
            // and the angle is π/2.
            Eases(() => Attitude2.posicioXActual, -10, 8, Attitude2.updateValues, Attitude2.update);
            Assert.Equal(0, Attitude2.posicioYActual, 0.001);
            Assert.Equal(Math.PI / 2, Attitude2.angleActual, 0.001);
            Assert.True(Attitude2.flightDirectorActive);
            PeltaFen.Write(0x2ee0, 0);
            // One cycle with 0x2ee0 cleared turns the flag off at once, without easing.
            Settle(Attitude2.updateValues, Attitude2.update, 1);
            Assert.False(Attitude2.flightDirectorActive);
        }

        [Fact]
        public void BaronManpress_SweepAtHalfADegreeThenEase()
        {
            PeltaFen.Write(0x8c0, (short)30720);
            PeltaFen.Write(0x958, (short)20480);
            // The first cycle moves a fixed 0.5 degrees, not a fraction of the gap.
            Settle(BaronManpress1.updateValues, BaronManpress1.update, 1);
            Assert.Equal(0.5, BaronManpress1.AgullaAngleActual, 0.001);
            // At 0.5 per cycle, the sweep alone needs 384 cycles to reach 192, hence 2000 cycles
            // to cover the sweep and the easing.
            Settle(BaronManpress1.updateValues, BaronManpress1.update, 2000);
            Assert.Equal(192, BaronManpress1.AgullaAngleActual, 0.01);
            // The second gauge, fed the same registry values, settles at 96, half of the first.
            Settle(BaronManpress2.updateValues, BaronManpress2.update, 2000);
            Assert.Equal(96, BaronManpress2.AgullaAngleActual, 0.01);
        }

        [Fact]
        public void CHT_FallsToZeroWithoutBattery()
        {
            PeltaFen.Write(0x8E8, 410.0);
            PeltaFen.Write(0x281C, 1);
            // 410 targets 50 while 0x281C is set; once it is cleared, the needle eases back to 0
            // at the same 1/8 rate.
            Eases(() => CHT.angleActualCht, 50, 8, CHT.updateValues, CHT.update);
            PeltaFen.Write(0x281C, 0);
            Eases(() => CHT.angleActualCht, 0, 8, CHT.updateValues, CHT.update);
        }

        [Fact]
        public void Clock_ShowsTimeAndVoltsDigits()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x238, (byte)12);
            PeltaFen.Write(0x239, (byte)34);
            PeltaFen.Write(0x23A, (byte)56);
            PeltaFen.Write(0x2840, 28.4);
            PeltaFen.Write(0xE8C, (short)5632);
            Settle(Clock.updateValues, Clock.update, 1);
            // Hours 12, minutes 34 and seconds 56 fill the six digits in order. 5632 at 0xE8C is
            // 22 × 256 and is shown as 22.
            Assert.Equal("123456", Clock.sevenSegment1 + Clock.sevenSegment2 + Clock.sevenSegment3 + Clock.sevenSegment4 + Clock.sevenSegment5 + Clock.sevenSegment6);
            Assert.Equal("22", Clock.sevenSegment7 + Clock.sevenSegment8);

            // The volts button steps temp -> tempf -> volt, once per press.
            for (int press = 0; press < 2; press++)
            {
                PeltaFen.Write(0x500B, (byte)1);
                // The button is held for two cycles yet steps the mode only once, since two
                // presses end on volts rather than further round.
                Settle(Clock.updateValues, Clock.update, 2);
                PeltaFen.Write(0x500B, (byte)0);
                Settle(Clock.updateValues, Clock.update, 1);
            }
            Assert.Equal("V", Clock.fText);
            // 28.4 volts is shown without its point, as 284.
            Assert.Equal("284", Clock.sevenSegment7 + Clock.sevenSegment8 + Clock.sevenSegment9);

            // Below zero only the tens digit carries the minus sign: -15 C, then -30 C as -22 F.
            foreach (var step in new[] { Tuple.Create(-15, "C", "-1", "5"), Tuple.Create(-30, "F", "-2", "2") })
            {
                // Each pass presses once. After volts, the mode wraps to C, and the next press
                // gives F, where −30 C is −30 × 9 / 5 + 32 = −22 F.
                PeltaFen.Write(0xE8C, (short)(step.Item1 * 256));
                foreach (byte button in new byte[] { 1, 0 })
                {
                    PeltaFen.Write(0x500B, button);
                    Settle(Clock.updateValues, Clock.update, 1);
                }
                Assert.Equal(step.Item2, Clock.fText);
                Assert.Equal(new[] { step.Item3, step.Item4 }, new[] { Clock.sevenSegment7, Clock.sevenSegment8 });
            }
        }

        [Fact]
        public void Compass_TurnsAsAFractionAndWrapsAcrossNorth()
        {
            PeltaFen.Write(0x2cc, 90.0);
            // The compass field is a fraction of a turn: 90 gives 0.25.
            Eases(() => Compass.angleActualCompass, 0.25, 8, Compass.updateValues, Compass.update);
            PeltaFen.Write(0x2cc, 342.0);
            Settle(Compass.updateValues, Compass.update);
            PeltaFen.Write(0x2cc, 18.0);
            Settle(Compass.updateValues, Compass.update, 1);
            // From 342 (0.95) to 18 (0.05), the short way is +0.1 across north, so one cycle adds
            // 0.1 / 8 = 0.0125, giving 0.9625.
            Assert.Equal(0.9625, Compass.angleActualCompass, 0.001);
        }

        [Fact]
        public void EGT_DividesBy57_7()
        {
            PeltaFen.Write(0x3B70, 577.0);
            // 577 / 57.7 = 10.
            Eases(() => EGT.angleActualEgt, 10, 8, EGT.updateValues, EGT.update);
        }

        [Fact]
        public void EGT_CHT_BothGauges()
        {
            PeltaFen.Write(0x3B70, 900.0);
            PeltaFen.Write(0x08e8, 212.0);
            PeltaFen.Write(0x281C, 1);
            // An EGT of 900 gives −20, that is 900 / −45. 212 at 0x08e8 gives −99.8 on the Baron
            // needle and 12 / 3.22 ≈ 3.73 on the other.
            Eases(() => EGT_CHT.angleActualEgt, -20, 8, EGT_CHT.updateValues, EGT_CHT.update);
            Assert.Equal(-99.8, EGT_CHT.angleActualChtBaron1, 0.01);
            Assert.Equal(12 / 3.22, EGT_CHT.angleActualCht, 0.01);
            PeltaFen.Write(0x08e8, 522.0);
            Settle(EGT_CHT.updateValues, EGT_CHT.update);
            Assert.Equal(93, EGT_CHT.angleActualCht, 0.01);
        }

        [Fact]
        public void Egt_FuelFlow_ScaleAndBoostPumpStop()
        {
            // The pump is switched off first, so the flow scale is checked without it: 7 × 5.76
            // gives 18, and the EGT of 900 gives 900 / −45 = −20.
            BoostPump(0);
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x3B70, 900.0);
            PeltaFen.Write(0x0918, 7 * 5.76);
            Eases(() => Egt_FuelFlow.angleActualFuelFlow, 18, 8, Egt_FuelFlow.updateValues, Egt_FuelFlow.update);
            Assert.Equal(-20, Egt_FuelFlow.angleActualEgt, 0.01);

            // With the pump on, 20 × 5.76 reaches 50 only within 3000 cycles.
            BoostPump(1);
            PeltaFen.Write(0x0918, 20 * 5.76);
            Settle(Egt_FuelFlow.updateValues, Egt_FuelFlow.update, 3000);
            Assert.Equal(50, Egt_FuelFlow.angleActualFuelFlow, 0.01);
            BoostPump(0);

            // A rich mixture at altitude adds 1000 to the EGT, then swings it slowly by up to 10.
            PeltaFen.Write(0x3324, 2000);
            PeltaFen.Write(0x0890, (short)9000);
            Settle(Egt_FuelFlow.updateValues, Egt_FuelFlow.update, 2500);
            // min starts at 0 and max at −91, so the first of the 700 samples, all near −42,
            // replaces both.
            double min = 0, max = -91;
            for (int i = 0; i < 700; i++)
            {
                Settle(Egt_FuelFlow.updateValues, Egt_FuelFlow.update, 1);
                min = Math.Min(min, Egt_FuelFlow.angleActualEgt);
                max = Math.Max(max, Egt_FuelFlow.angleActualEgt);
            }
            // With the rich mixture, the lowest needle point is 900 + 1000 = 1900, giving 1900 /
            // −45 ≈ −42.22. The swing reaches 1890.5, which gives about −42.01.
            Assert.Equal(1900 / -45.0, min, 0.02);
            Assert.Equal(1890.5 / -45.0, max, 0.02);
        }

        [Fact]
        public void FlapsTrim_TrimRudderAndCreepingFlaps()
        {
            PeltaFen.Write(0x0BC2, (short)8192);
            PeltaFen.Write(0x2EC0, 0.17453);
            PeltaFen.Write(0x0bdc, (short)8192);
            // A trim of 8192 is about half of 16383 and shows −0.5. The rudder's 0.17453 rad,
            // which is 10 degrees, gives 1. The flaps need 1000 cycles to creep to 0.5.
            Eases(() => FlapsTrim.posicioActualTrim, -8192.0 / 16383, 8, FlapsTrim.updateValues, FlapsTrim.update, 1000);
            Assert.Equal(1, FlapsTrim.posicioActualRudder, 0.001);
            Assert.Equal(0.5, FlapsTrim.posicioActualFlaps, 0.01);
        }

        [Fact]
        public void Fuel_LeftRunsDownFrom360RightUpFrom0()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x0B7C, 4194304);
            PeltaFen.Write(0x0B94, 4194304);
            // 4194304 (2^22) in each tank gives 46.5 on the right needle and 360 − 46.5 = 313.5 on
            // the left, which runs downward.
            Eases(() => Fuel.angleActualFuelRight, 46.5, 8, Fuel.updateValues, Fuel.update);
            Assert.Equal(313.5, Fuel.angleActualFuelLeft, 0.01);
            PeltaFen.Write(0x0B7C, 8388608 * 2);
            Settle(Fuel.updateValues, Fuel.update);
            // Four times as much on the left, 2^24, gives 268, which is 360 − 92.
            Assert.Equal(268, Fuel.angleActualFuelLeft, 0.01);
        }

        [Fact]
        public void Fuel_LeftAndRightGauges()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x0B7C, 4194304);
            PeltaFen.Write(0x0B94, 8388608 * 2);
            // The single-tank gauges use their own scales: 2^22 gives 39.5 on the left gauge, and
            // 2^24 gives 76 on the right.
            Eases(() => Fuel_Left.angleActualFuelLeft, 39.5, 8, Fuel_Left.updateValues, Fuel_Left.update);
            Settle(Fuel_Right.updateValues, Fuel_Right.update);
            Assert.Equal(76, Fuel_Right.angleActualFuelRight, 0.01);
        }

        [Fact]
        public void Heading_CardAndBugWrapAcrossNorth()
        {
            PeltaFen.Write(0x2b00, 90.0);
            PeltaFen.Write(0x07CC, (ushort)16384);
            // A heading of 90 shows the card at 360 − 90 = 270, and a bug of 16384 gives 0.112.
            Eases(() => Heading.angleActualHeadingBrujola, 270, 8, Heading.updateValues, Heading.update);
            Assert.Equal(0.112, Heading.angleActualHeadingIndicator, 0.01);
            PeltaFen.Write(0x2b00, 10.0);
            Settle(Heading.updateValues, Heading.update);
            PeltaFen.Write(0x2b00, 350.0);
            Settle(Heading.updateValues, Heading.update, 1);
            // From heading 10 (card at 350) to heading 350 (card at 10), the card takes the short
            // way forward: 20 / 8 = 2.5, giving 352.5.
            Assert.Equal(352.5, Heading.angleActualHeadingBrujola, 0.01);
        }

        [Fact]
        public void HSI_HeadingObsAndGlideslopeEase()
        {
            PeltaFen.Write(0x2b00, 90.0);
            PeltaFen.Write(0x0c4e, (short)30);
            PeltaFen.Write(0x0c52, 1);
            PeltaFen.Write(0x0c49, (byte)0x77);
            Eases(() => HSI.posicioActualGs, 1, 8, HSI.updateValues, HSI.update);
            Assert.Equal(270, HSI.angleActualHeading, 0.01);
            // An OBS of 30 with a heading of 90 gives 300, the heading card's 270 plus 30.
            // Glideslope bytes 0x77 and 0x88 target +1 and −1.
            Assert.Equal(300, HSI.angleActualObs, 0.01);
            PeltaFen.Write(0x0c49, (byte)0x88);
            Eases(() => HSI.posicioActualGs, -1, 8, HSI.updateValues, HSI.update);
        }

        [Fact]
        public void ITT_ScaleAndColdFloor()
        {
            PeltaFen.Write(8248, 1538.67);
            // Both needles come from the single value at 8248: it gives 222 on the first and 117
            // on the second.
            Eases(() => ITT.angleActualAgulla1, 222, 8, ITT.updateValues, ITT.update);
            Assert.Equal(117, ITT.angleActualAgulla2, 0.01);
        }

        [Fact]
        public void LandingGear_PassesTheRawStates()
        {
            PeltaFen.Write(0x0BEC, 16383);
            PeltaFen.Write(0x0BF4, 0);
            PeltaFen.Write(0x0BF0, 8000);
            // These values are copied as they are, with no easing, so one cycle is enough.
            LandingGear.updateValues();
            LandingGear.update();
            Assert.Equal(16383, LandingGear.posicioLgNose);
            Assert.Equal(0, LandingGear.posicioLgLeft);
            Assert.Equal(8000, LandingGear.posicioLgRight);
        }

        [Fact]
        public void ManFuelPress_ConversionDependsOnTheCockpitType()
        {
            BoostPump(0);
            PeltaFen.Write(0x37E8, 1414.5);
            PeltaFen.Write(0x088C, (short)10000);
            PeltaFen.Write(0x0894, (short)1);
            PeltaFen.Write(0x0990, 2880);
            PeltaFen.Write(0x08F8, 1440);
            // update takes the cockpit type, so the same registry values give different needles
            // for each type. Each block below starts from wherever the previous block left the
            // static needles.
            Eases(() => ManFuelPress.angleActualManifoldPress, 68, 8, ManFuelPress.updateValues, () => ManFuelPress.update(Cockpit.CockpitType.Cessna182), 3000);
            Assert.Equal(-71.4, ManFuelPress.angleActualFuelPress, 0.1);
            Assert.Equal(-170, ManFuelPress.angleActualFuelPress2, 0.1);

            // Clearing 0x0894 drops the Cessna 182 fuel pressure to 0.
            PeltaFen.Write(0x0894, (short)0);
            Settle(ManFuelPress.updateValues, () => ManFuelPress.update(Cockpit.CockpitType.Cessna182), 3000);
            Assert.Equal(0, ManFuelPress.angleActualFuelPress, 0.1);

            // The Mooney Bravo shows the manifold needle at 42.5, and the Generic2 keeps 42.5
            // while its fuel needle reads 52.
            Settle(ManFuelPress.updateValues, () => ManFuelPress.update(Cockpit.CockpitType.MooneyBravo));
            Assert.Equal(42.5, ManFuelPress.angleActualManifoldPress, 0.01);

            Settle(ManFuelPress.updateValues, () => ManFuelPress.update(Cockpit.CockpitType.Generic2), 3000);
            Assert.Equal(52, ManFuelPress.angleActualFuelPress, 0.1);
            Assert.Equal(42.5, ManFuelPress.angleActualManifoldPress, 0.01);

            Settle(ManFuelPress.updateValues, () => ManFuelPress.update(Cockpit.CockpitType.Cessna172), 3000);
            Assert.Equal(68, ManFuelPress.angleActualManifoldPress, 0.01);
            // Back on the Cessna 172, the manifold needle is at 68 again and the fuel pressure
            // reads −28.35.
            Assert.Equal(-28.35, ManFuelPress.angleActualFuelPress, 0.1);
        }

        [Fact]
        public void OAT_WholeStepsOf341()
        {
            PeltaFen.Write(0x0E8C, (short)700);
            // The needle moves in whole steps of 341: 700 / 341 ≈ 2.05 gives 2.
            Eases(() => OAT.angleActualOat, 2, 8, OAT.updateValues, OAT.update);
        }

        [Fact]
        public void OIL_PressureAndTemperatureWithAndWithoutBattery()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x08BA, (short)3575);
            PeltaFen.Write(0x08B8, (short)11700);
            // With the battery on, 3575 gives a pressure of 10 and 11700 a temperature of 281.91.
            // Without it, the temperature needle rests at 360 and the pressure at 0.
            Eases(() => OIL.angleActualOilTemp, 281.91, 8, OIL.updateValues, OIL.update);
            Assert.Equal(10, OIL.angleActualOilPress, 0.01);
            PeltaFen.Write(0x281C, 0);
            Settle(OIL.updateValues, OIL.update);
            Assert.Equal(360, OIL.angleActualOilTemp, 0.01);
            Assert.Equal(0, OIL.angleActualOilPress, 0.01);
        }

        [Fact]
        public void Oil_Press_ClampsAt80()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x8BA, (short)3575);
            PeltaFen.Write(0x952, (short)32000);
            PeltaFen.Write(0x3B60, 2880.0);
            // Divisor 4. 32000 at 0x952 stops at the 80 limit, and 2880.0 at 0x3B60 gives 130 on
            // the A350 needle.
            Eases(() => Oil_Press.angleActualOilPress, 10, 4, Oil_Press.updateValues, Oil_Press.update);
            Assert.Equal(80, Oil_Press.angleActualOilPress2, 0.01);
            Assert.Equal(130, Oil_Press.angleActualA350OilPress, 0.01);
        }

        [Fact]
        public void Oil_Temp_FahrenheitScaleAndFloor()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x08B8, (short)11700);
            PeltaFen.Write(0x3B58, 671.67);
            // 11700 gives 51.46, and 671.67 gives −65.5 on the A350 needle. A raw 0 rests on the
            // floor at −3.
            Eases(() => Oil_Temp.angleActualOilTemp, 51.46, 8, Oil_Temp.updateValues, Oil_Temp.update);
            Assert.Equal(-65.5, Oil_Temp.angleActualOilTempA350L, 0.01);
            PeltaFen.Write(0x08B8, (short)0);
            Settle(Oil_Temp.updateValues, Oil_Temp.update);
            Assert.Equal(-3, Oil_Temp.angleActualOilTemp, 0.01);
        }

        [Fact]
        public void PropRPM_PropellerRpmAndN1()
        {
            PeltaFen.Write(2200, (short)8192);
            PeltaFen.Write(9216, 2000.0);
            PeltaFen.Write(0x2010, 100.0);
            Eases(() => PropRPM.angleActualAgulla1, 152.5, 8, PropRPM.updateValues, PropRPM.update);
            Assert.Equal(52, PropRPM.angleActualAgullaRPM1, 0.01);
            Assert.Equal(287, PropRPM.angleActualARPM1, 0.01);
        }

        [Fact]
        public void RMI_NeedlesWrapAcrossNorth()
        {
            PeltaFen.Write(0x0c56, (short)350);
            PeltaFen.Write(0x2b00, 90.0);
            Eases(() => RMI.angleActualGyro, 270, 8, RMI.updateValues, RMI.update);
            Assert.Equal(350, RMI.angleActualRmiNav1, 0.01);
            PeltaFen.Write(0x0c56, (short)10);
            Settle(RMI.updateValues, RMI.update, 1);
            // NAV1 going from 350 to 10 is +20 across north, so one cycle adds 20 / 8 = 2.5 to
            // 350, giving 352.5. A heading of 90 shows the gyro card at 270.
            Assert.Equal(352.5, RMI.angleActualRmiNav1, 0.01);
        }

        [Fact]
        public void Tachometer_ReadingAndMagnetoDrop()
        {
            PeltaFen.Write(9216, 2550.0);
            // Divisor 3: 2550 rpm gives 25.5 × 7 = 178.5.
            Eases(() => Tachometer.angleActualTachometer, 178.5, 3, Tachometer.updateValues, Tachometer.update);
            PeltaFen.Write(2194, (short)1);
            Settle(Tachometer.updateValues, Tachometer.update);
            // Setting 2194 to 1 settles the needle at (2430 − 50) / 100 × 7.14 ≈ 169.93.
            Assert.Equal((2430 - 50) / 100.0 * 7.14, Tachometer.angleActualTachometer, 0.01);
        }

        [Fact]
        public void Torque_FromTwentyDegreeZero()
        {
            PeltaFen.Write(2292, 8192);
            // 8192 at 2292 gives 145 on the first needle and 20 on the second.
            Eases(() => Torque.angleActualAgulla1, 145, 8, Torque.updateValues, Torque.update);
            Assert.Equal(20, Torque.angleActualAgulla2, 0.01);
        }

        [Fact]
        public void TurbineFuelFlow_LinearFrom118()
        {
            PeltaFen.Write(0x918, 100.0);
            Eases(() => TurbineFuelFlow.angleActualAgulla1, 149, 8, TurbineFuelFlow.updateValues, TurbineFuelFlow.update);
        }

        [Fact]
        public void Turbo_RestsAtMinus130BelowRange()
        {
            PeltaFen.Write(0x3850, 1500 + 458.67);
            // 1500 + 458.67 gives −26; 0 is below the range, and the needle rests at −130.
            Eases(() => Turbo.angleActualAgulla, -26, 8, Turbo.updateValues, Turbo.update);
            PeltaFen.Write(0x3850, 0.0);
            Settle(Turbo.updateValues, Turbo.update);
            Assert.Equal(-130, Turbo.angleActualAgulla, 0.01);
        }

        [Fact]
        public void TurnCoordinator_SnapsOnLargeGapsAndEasesTheBall()
        {
            PeltaFen.Write(10268, 1);
            PeltaFen.Write(892, (short)1215);
            PeltaFen.Write(878, (byte)200);
            Settle(TurnCoordinator.updateValues, TurnCoordinator.update, 1);
            // A large gap is jumped in one cycle: 1215 reaches 50 at once instead of covering an
            // eighth of the way.
            Assert.Equal(50, TurnCoordinator.angleActualTcAvio, 0.01);
            Settle(TurnCoordinator.updateValues, TurnCoordinator.update);
            // The ball byte 200 reads as the signed value 200 − 256 = −56, shown as −56 / 127 ≈
            // −0.441.
            Assert.Equal(-56 / 127.0, TurnCoordinator.angleActualTcPilota, 0.001);
            PeltaFen.Write(892, (short)729);
            // The smaller change to 729, with a target of 30, eases at 1/8 per cycle.
            Eases(() => TurnCoordinator.angleActualTcAvio, 30, 8, TurnCoordinator.updateValues, TurnCoordinator.update);
            PeltaFen.Write(10268, 0);
            Settle(TurnCoordinator.updateValues, TurnCoordinator.update);
            Assert.False(TurnCoordinator.on_off);
        }

        [Fact]
        public void VAC_ClampsTo0To83()
        {
            PeltaFen.Write(0xb18, 5.0);
            // 5 gives 41.5, which is 8.3 per unit; 10 would give 83, which is also the limit.
            Eases(() => VAC.angleActualVac, 41.5, 8, VAC.updateValues, VAC.update);
            PeltaFen.Write(0xb18, 10.0);
            Settle(VAC.updateValues, VAC.update);
            Assert.Equal(83, VAC.angleActualVac, 0.01);
        }

        [Fact]
        public void VAC_AMP_BothNeedles()
        {
            PeltaFen.Write(0x282c, 13.0);
            PeltaFen.Write(0x0b18, 5.0);
            // 13 amps give 21.5, and 5 on the vacuum gives −47.
            Eases(() => VAC_AMP.angleActualAmp, 21.5, 8, VAC_AMP.updateValues, VAC_AMP.update);
            Assert.Equal(-47, VAC_AMP.angleActualVac, 0.01);
        }

        [Fact]
        public void VOR1_ScalesWithPowerAndFlagsWithout()
        {
            PeltaFen.Write(10268, 1);
            PeltaFen.Write(11904, 1);
            PeltaFen.Write(10924, 29f);
            PeltaFen.Write(10928, 84.6f);
            PeltaFen.Write(3150, (short)90);
            PeltaFen.Write(3147, (byte)1);
            // With 10268 and 11904 set, the course needle settles at −10, an OBS of 90 shows at
            // 270, and banderaGdiVor1 stays false. Clearing 11904 sets the bandera state and
            // returns the course needle to 0.
            Eases(() => VOR1.angleActualVor1Course, -10, 8, VOR1.updateValues, VOR1.update);
            Assert.Equal(10, VOR1.angleActualVor1Gdi, 0.01);
            Assert.Equal(270, VOR1.angleActualVor1Obs, 0.01);
            Assert.Equal(VOR1.fromToEstatsVor1.amunt, VOR1.fromToVor1);
            Assert.False(VOR1.banderaGdiVor1);
            PeltaFen.Write(11904, 0);
            Settle(VOR1.updateValues, VOR1.update);
            Assert.Equal(VOR1.fromToEstatsVor1.bandera, VOR1.fromToVor1);
            Assert.Equal(0, VOR1.angleActualVor1Course, 0.01);
        }

        [Fact]
        public void VOR2_ScalesWithPower()
        {
            PeltaFen.Write(0x281C, 1);
            PeltaFen.Write(0x2E80, 1);
            PeltaFen.Write(0x2AB4, 42.3f);
            PeltaFen.Write(0xC5B, (byte)2);
            PeltaFen.Write(0xC5E, (short)90);
            Eases(() => VOR2.angleActualVor2Course, -10, 8, VOR2.updateValues, VOR2.update);
            Assert.Equal(270, VOR2.angleActualVor2Obs, 0.01);
            // 2 at 0xC5B gives avall.
            Assert.Equal(VOR2.fromToEstatsVor2.avall, VOR2.fromToVor2);
        }

        [Fact]
        public void VSI_PiecewiseScales()
        {
            PeltaFen.Write(0x2C8, 1560);
            // 1560 lies in the upper segment: 1560 × 0.00769 ≈ 12.0, so the target is 79 + (12.0 −
            // 10) / 0.1 ≈ 98.96.
            Eases(() => VSI.angleActualVsi, 79 + (1560 * 0.00769 - 10) / 0.1, 8, VSI.updateValues, VSI.update);
            PeltaFen.Write(0x2C8, -910);
            Settle(VSI.updateValues, VSI.update);
            // −910 uses the lower segment and settles near −52.37, while the other face reads
            // about −52.58.
            Assert.Equal(-(35 - ((-910 * 0.00769 + 5) / 0.115)), VSI.angleActualVsi, 0.01);
            Assert.Equal(-35 + (-910 * 60 * 3.28084 / 256 + 500) * 0.088, VSI.angleActualVsi40, 0.1);
        }
    }
}
