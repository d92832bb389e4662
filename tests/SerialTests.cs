using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using TallaTec;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class SerialTests
    {
        [Fact]
        public void Smoke()
        {
            string app = Environment.GetEnvironmentVariable("SERIAL_APP");
            var m = new I2CManager();
            m.InitSerialPort(app, 57600, Parity.None, 8, StopBits.One);
            m.setI2CReadComands(new[] { new I2CReadCommand(0x71, 1) });
            m.sendI2CReadComands();
            m.Dispose();
        }
    }
}
