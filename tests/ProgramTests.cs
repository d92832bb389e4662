/*
 * Runs the whole VFCockpit form against a SerialBoard and the TestHub receiver. Before the form
 * starts, the configuration file is pointed at the simulated board. Scans are then observed as
 * writes to the hub and as status colours. After closing, the test checks that the timers and the
 * serial port are shut and that late ticks open no window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SolvoRio;
using VFCockpitSOLOGA;
using Xunit;

namespace Tests
{
    public class ProgramTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            // Controls.Find with true searches nested containers, and Single fails unless exactly
            // one control has the name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>The timers tick on the form's thread, so the wait pumps its messages.</summary>
        static void Pump(Func<bool> condition)
        {
            bool met = false;
            // The condition is tested before each pump, up to 500 times with 10 ms sleeps, about
            // five seconds. met keeps the last result, so the assert reports a timeout.
            for (int i = 0; i < 500 && !(met = condition()); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(met);
        }

        [Fact]
        public void ProgramStartsScansShowsStatusAndCloses()
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configuracion.ini");
            // Only the port= line is replaced, so the form opens the board's end of the simulated
            // link while the rest of the file is left unchanged.
            File.WriteAllLines(ini, File.ReadAllLines(ini).Select(l => l.StartsWith("port=") ? "port=" + SerialBoard.AppEnd : l));
            TestHub.ReceiverPort();
            using (var board = new SerialBoard())
            {
                // The board reports only input 0x712 as on, which the status view shows in Gold
                // while 0x710 stays Gray.
                board.Answer(new HashSet<int> { 0x712 });
                var form = new VFCockpit();
                form.Show();
                try
                {
                    var grid = Find<GroupBox>(form, "groupBoxDIO0x70");
                    Assert.Equal(32, grid.Controls.OfType<TextBox>().Count());
                    Assert.NotNull(Find<PictureBox>(form, "pictureBox1").Image);
                    var button = Find<Button>(form, "DisplayStatusButton");
                    Assert.Equal("Activar Status", button.Text);
                    var engine = Find<Label>(form, "aircraftEngineLabel");
                    // Collects the thread of each label and colour change for the check at the
                    // end.
                    var threads = new HashSet<int>();
                    engine.TextChanged += (s, e) => threads.Add(Environment.CurrentManagedThreadId);
                    grid.Controls["I712"].BackColorChanged += (s, e) => threads.Add(Environment.CurrentManagedThreadId);

                    // From the third scan on the switches become writes: master battery on.
                    TestHub.Received();
                    Pump(() => TestHub.Writes().Any(w => w.Key == 12546 && w.Value[0] == 1));

                    button.PerformClick();
                    Assert.Equal("Desactivar Status", button.Text);
                    Pump(() => grid.Controls["I712"].BackColor == Color.Gold);
                    Assert.Equal(Color.Gray, grid.Controls["I710"].BackColor);
                    button.PerformClick();
                    Assert.Equal("Activar Status", button.Text);
                    // Turning status off resets every box to White.
                    Assert.True(grid.Controls.OfType<TextBox>().All(t => t.BackColor == Color.White));

                    // Writing 5 at registry offset 1545 makes the form report a Turboprop, both on
                    // the label and in the static AircraftEngine.
                    PeltaFen.Write(1545, (byte)5);
                    Pump(() => engine.Text == "Turboprop");
                    Assert.Equal(VFCockpit.AircraftType.Turboprop, VFCockpit.AircraftEngine);
                    // Every control is written on the form's own thread.
                    Assert.Equal(new[] { Environment.CurrentManagedThreadId }, threads);
                }
                finally
                {
                    // Ticks queue up and a packet comes in before the window closes.
                    System.Threading.Thread.Sleep(100);
                    form.Close();
                    // AircraftEngine is static, so it is set back to Piston for later tests.
                    VFCockpit.AircraftEngine = VFCockpit.AircraftType.Piston;
                }
                Assert.False(VFCockpit.inputCheckTimer.Enabled);
                Assert.False(VFCockpit.timerUpdateValues.Enabled);
                // The private _I2CManager field and its port field are read by reflection to check
                // that the serial port was closed.
                var manager = typeof(VFCockpit).GetField("_I2CManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                var port = (System.IO.Ports.SerialPort)manager.GetType().GetField("port", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
                Assert.False(port.IsOpen);

                // The queued ticks run after closing: they must do nothing, and show no error box.
                var boxes = new List<string>();
                // This WinForms timer ticks during DoEvents. Over about 300 ms it records and
                // closes any window still open, and with the form closed none should remain.
                using (var closer = new Timer { Interval = 50 })
                {
                    closer.Tick += (s, e) => { foreach (var box in Application.OpenForms.Cast<Form>().ToList()) { boxes.Add(box.Text); box.Close(); } };
                    closer.Start();
                    for (int i = 0; i < 30; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                    }
                }
                Assert.Empty(boxes);
            }
        }
    }
}
