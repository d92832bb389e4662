// The library's example: the gauge display program's part. It initializes the PeltaFen registry,
// starts VFReceiver (port 44088, or the first argument) and ReceiverLegacy, sends the subscription
// to the hub every 2 s, and in a loop refreshes the registry, updates every gauge model and prints
// each model's test() line about once a second, plus any screen or top-most instruction received.
using System;
using System.Threading;
using SolvoRio;
using SolvoRio.Models.General;
using SolvoRio.Models.VellaFen;
using SolvoRio.Network;
using SolvoRio.Network.v20;

namespace SolvoRioExample
{
    /// <summary>
    /// Main never returns: the loop below runs until the process is killed, and the timer and both
    /// receivers are never stopped.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Each entry pairs a gauge model's static update, run every tick, with a test that builds
        /// a throwaway instance only to read its summary line. ManFuelPress is wrapped in a lambda
        /// because its update takes the cockpit type, here Cockpit.ct. The array order is also the
        /// order of the printed report.
        /// </summary>
        static readonly (string name, Action update, Func<string> test)[] models =
        {
            ("ADF", ADF.update, () => new ADF().test()),
            ("Airspeed", Airspeed.update, () => new Airspeed().test()),
            ("Altimeter", Altimeter.update, () => new Altimeter().test()),
            ("AMP", AMP.update, () => new AMP().test()),
            ("AltLoad", AltLoad.update, () => new AltLoad().test()),
            ("Anunciator", Anunciator.update, () => new Anunciator().test()),
            ("Attitude", Attitude.update, () => new Attitude().test()),
            ("Attitude2", Attitude2.update, () => new Attitude2().test()),
            ("BaronManpress1", BaronManpress1.update, () => new BaronManpress1().test()),
            ("BaronManpress2", BaronManpress2.update, () => new BaronManpress2().test()),
            ("CHT", CHT.update, () => new CHT().test()),
            ("Clock", Clock.update, () => new Clock().test()),
            ("Compass", Compass.update, () => new Compass().test()),
            ("EGT", EGT.update, () => new EGT().test()),
            ("EGT_CHT", EGT_CHT.update, () => new EGT_CHT().test()),
            ("Egt_FuelFlow", Egt_FuelFlow.update, () => new Egt_FuelFlow().test()),
            ("FlapsTrim", FlapsTrim.update, () => new FlapsTrim().test()),
            ("Fuel", Fuel.update, () => new Fuel().test()),
            ("Fuel_Left", Fuel_Left.update, () => new Fuel_Left().test()),
            ("Fuel_Right", Fuel_Right.update, () => new Fuel_Right().test()),
            ("Heading", Heading.update, () => new Heading().test()),
            ("HSI", HSI.update, () => new HSI().test()),
            ("ITT", ITT.update, () => new ITT().test()),
            ("LandingGear", LandingGear.update, () => new LandingGear().test()),
            ("ManFuelPress", () => ManFuelPress.update(Cockpit.ct), () => new ManFuelPress().test()),
            ("OAT", OAT.update, () => new OAT().test()),
            ("OIL", OIL.update, () => new OIL().test()),
            ("Oil_Press", Oil_Press.update, () => new Oil_Press().test()),
            ("Oil_Temp", Oil_Temp.update, () => new Oil_Temp().test()),
            ("PropRPM", PropRPM.update, () => new PropRPM().test()),
            ("RMI", RMI.update, () => new RMI().test()),
            ("Tachometer", Tachometer.update, () => new Tachometer().test()),
            ("Torque", Torque.update, () => new Torque().test()),
            ("TurbineFuelFlow", TurbineFuelFlow.update, () => new TurbineFuelFlow().test()),
            ("Turbo", Turbo.update, () => new Turbo().test()),
            ("TurnCoordinator", TurnCoordinator.update, () => new TurnCoordinator().test()),
            ("VAC", VAC.update, () => new VAC().test()),
            ("VAC_AMP", VAC_AMP.update, () => new VAC_AMP().test()),
            ("VOR1", VOR1.update, () => new VOR1().test()),
            ("VOR2", VOR2.update, () => new VOR2().test()),
            ("VSI", VSI.update, () => new VSI().test()),
        };

        static void Main(string[] args)
        {
            // A non-numeric first argument makes int.Parse throw, so the program stops before any
            // socket is opened.
            int port = args.Length > 0 ? int.Parse(args[0]) : 44088;
            // Only the two lowest bytes go into the subscription, so the port must fit in 16 bits.
            // BitConverter follows the machine's byte order, which puts the low byte first on
            // little-endian hardware: 44088 gives 0x38, then 0xAC.
            byte[] portBytes = BitConverter.GetBytes(port);
            byte[] subscription =
            {
                1, portBytes[0], portBytes[1],
                0x20, 0x00, 0x00, 0x40, 0x20, 0x40, 0x00, 0x40, 0x20, 0x80, 0x00, 0x40, 0x20, 0xC0, 0x00, 0x30
            };
            // The registry is initialized before either receiver starts, because ReceiverLegacy
            // writes into it from its own callback.
            PeltaFen.initialize(65536, 0);
            VFReceiver.start(subscription, port);
            ReceiverLegacy.start();
            var subscribe = new System.Timers.Timer(2000);
            // Elapsed runs on a thread-pool thread, so the subscription is re-sent in parallel
            // with the display loop below.
            subscribe.Elapsed += (sender, e) => VFReceiver.updateSubscription();
            subscribe.Start();
            // A Timer first fires only after its interval, so the subscription is sent once here
            // straight away rather than 2 s late.
            VFReceiver.updateSubscription();
            Console.WriteLine("SolvoRio example on UDP " + port + " (instructions on " + (port + 2) + ")");

            for (int tick = 0; ; tick++)
            {
                // Refreshing the registry before the models run means every model in one tick sees
                // the same values.
                PeltaFen.updateAllValues();
                foreach (var model in models) model.update();
                // Each flag is cleared before its message is printed, so one raised flag gives one
                // line, and a flag raised twice between ticks is reported only once.
                if (Cockpit.loadScreen)
                {
                    Cockpit.loadScreen = false;
                    Console.WriteLine("screen: " + Cockpit.loadScreenName);
                }
                if (Cockpit.topMostChange)
                {
                    Cockpit.topMostChange = false;
                    Console.WriteLine("top most: " + Cockpit.topMostValue);
                }
                // With a 33 ms sleep, 30 ticks come to about 1 s plus the loop's own work, so the
                // report comes a little less often than once a second.
                if (tick % 30 == 0)
                {
                    Console.WriteLine("--- connection " + Cockpit.estatConnexio);
                    // Trim strips surrounding whitespace, so each test line prints as one row
                    // after its name.
                    foreach (var model in models) Console.WriteLine(model.name + " | " + model.test().Trim());
                }
                Thread.Sleep(33);
            }
        }
    }
}
