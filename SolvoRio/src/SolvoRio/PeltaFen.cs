using System;
using System.Text;
using SolvoRio.Models.VellaFen;

namespace SolvoRio
{
    public class PeltaFen
    {
        static byte[] PeltaFenRegistry;
        
        public static System.Timers.Timer timerUpdateValues;
        private static bool initialized = false;
        private static object thisLock = new object();


        private static int padding = 0;
        public static int version = 12;
        public static int counter = 0;

        public static void initialize(int size = 65536, int padding = 0)
        {
            PeltaFen.PeltaFenRegistry = new byte[size];
            if (padding != 0) PeltaFen.padding = padding - 1; else PeltaFen.padding = 0;
            initialized = true;
        }

        public static void reset()
        {
            PeltaFen.PeltaFenRegistry = new byte[PeltaFen.PeltaFenRegistry.Length];
            initialized = true;
        }

        public static void updateAllValues()
        {
            counter++;
            if (SolvoRio.Models.VellaFen.ADF.loaded) ADF.updateValues();
            if (SolvoRio.Models.VellaFen.Airspeed.loaded) Airspeed.updateValues();
            if (SolvoRio.Models.VellaFen.Altimeter.loaded) Altimeter.updateValues();
            if (SolvoRio.Models.VellaFen.AMP.loaded) AMP.updateValues();
            if (SolvoRio.Models.VellaFen.AltLoad.loaded) AltLoad.updateValues();
            if (SolvoRio.Models.VellaFen.Anunciator.loaded) Anunciator.updateValues();
            if (SolvoRio.Models.VellaFen.Attitude.loaded) Attitude.updateValues();
            if (SolvoRio.Models.VellaFen.Attitude2.loaded) Attitude2.updateValues();
            if (SolvoRio.Models.VellaFen.BaronManpress1.loaded) BaronManpress1.updateValues();
            if (SolvoRio.Models.VellaFen.BaronManpress2.loaded) BaronManpress2.updateValues();
            if (SolvoRio.Models.VellaFen.CHT.loaded) CHT.updateValues();
            if (SolvoRio.Models.VellaFen.Clock.loaded) Clock.updateValues();
            if (SolvoRio.Models.VellaFen.Compass.loaded) Compass.updateValues();
            if (SolvoRio.Models.VellaFen.EGT.loaded) EGT.updateValues();
            if (SolvoRio.Models.VellaFen.EGT_CHT.loaded) EGT_CHT.updateValues();
            if (SolvoRio.Models.VellaFen.Egt_FuelFlow.loaded) Egt_FuelFlow.updateValues();
            if (SolvoRio.Models.VellaFen.FlapsTrim.loaded) FlapsTrim.updateValues();
            if (SolvoRio.Models.VellaFen.Fuel.loaded) Fuel.updateValues();
            if (SolvoRio.Models.VellaFen.Fuel_Left.loaded) Fuel_Left.updateValues();
            if (SolvoRio.Models.VellaFen.Fuel_Right.loaded) Fuel_Right.updateValues();
            if (SolvoRio.Models.VellaFen.Heading.loaded) Heading.updateValues();
            if (SolvoRio.Models.VellaFen.HSI.loaded) HSI.updateValues();
            if (SolvoRio.Models.VellaFen.LandingGear.loaded) LandingGear.updateValues();
            if (SolvoRio.Models.VellaFen.ManFuelPress.loaded) ManFuelPress.updateValues();
            if (SolvoRio.Models.VellaFen.OAT.loaded) OAT.updateValues();
            if (SolvoRio.Models.VellaFen.OIL.loaded) OIL.updateValues();
            if (SolvoRio.Models.VellaFen.Oil_Press.loaded) Oil_Press.updateValues();
            if (SolvoRio.Models.VellaFen.Oil_Temp.loaded) Oil_Temp.updateValues();
            if (SolvoRio.Models.VellaFen.RMI.loaded) RMI.updateValues();
            if (SolvoRio.Models.VellaFen.Tachometer.loaded) Tachometer.updateValues();
            if (SolvoRio.Models.VellaFen.Turbo.loaded) Turbo.updateValues();
            if (SolvoRio.Models.VellaFen.TurnCoordinator.loaded) TurnCoordinator.updateValues();
            if (SolvoRio.Models.VellaFen.VAC.loaded) VAC.updateValues();
            if (SolvoRio.Models.VellaFen.VAC_AMP.loaded) VAC_AMP.updateValues();
            if (SolvoRio.Models.VellaFen.VOR1.loaded) VOR1.updateValues();
            if (SolvoRio.Models.VellaFen.VOR2.loaded) VOR2.updateValues();
            if (SolvoRio.Models.VellaFen.VSI.loaded) VSI.updateValues();
            if (SolvoRio.Models.VellaFen.ITT.loaded) ITT.updateValues();
            if (SolvoRio.Models.VellaFen.Torque.loaded) Torque.updateValues();
            if (SolvoRio.Models.VellaFen.PropRPM.loaded) PropRPM.updateValues();
            if (SolvoRio.Models.VellaFen.TurbineFuelFlow.loaded) TurbineFuelFlow.updateValues();
        }

        public static void setPaddingData(byte[] data)
        {
            Array.Copy(data, 0, PeltaFenRegistry, 0, data.Length);
        }

        public static void Write(int offset, byte[] data)
        {
            lock (thisLock)
            {
                if (initialized)
                    Array.Copy(data, 0, PeltaFenRegistry, offset + padding, data.Length);
            }
        }
        public static void WriteDirect(int offset, byte[] data)
        {
            lock (thisLock)
            {
                if (initialized)
                    Array.Copy(data, 0, PeltaFenRegistry, offset, data.Length);
            }
        }

        public static void Write(int offset, int offsetbit, bool data)
        {
            lock (thisLock)
            {
                if (data)
                    PeltaFenRegistry[offset + padding] |= (byte)(1 << offsetbit);
                else
                    PeltaFenRegistry[offset + padding] &= (byte)~(1 << offsetbit);
            }
        }
        
        public static void Write(int offset, byte data)
        {
            lock (thisLock)
            {
                PeltaFenRegistry[offset + padding] = data;
            }
        }
        public static void Write(int offset, short data)
        {
            PeltaFen.Write(offset, BitConverter.GetBytes(data));
        }
        public static void Write(int offset, ushort data)
        {
            PeltaFen.Write(offset, BitConverter.GetBytes(data));
        }
        public static void Write(int offset, int data)
        {
            PeltaFen.Write(offset, BitConverter.GetBytes(data));
        }
        public static void Write(int offset, long data)
        {
            PeltaFen.Write(offset, BitConverter.GetBytes(data));
        }
        public static void Write(int offset, float data)
        {
            PeltaFen.Write(offset, BitConverter.GetBytes(data));
        }
        public static void Write(int offset, double data)
        {
            PeltaFen.Write(offset, BitConverter.GetBytes(data));
        }

        public static Byte[] Read(int offset, int lenght)
        {
            lock (thisLock)
            {
                if (initialized)
                {
                    Byte[] byteInfo = new Byte[lenght];
                    Array.Copy(PeltaFenRegistry, offset + padding, byteInfo, 0, lenght);
                    return byteInfo;
                }
                return null;
            }
        }
        public static void Read(int offset, ref byte data)
        {
            lock (thisLock)
            {
                data = PeltaFenRegistry[offset + padding];
            }
        }
        public static void Read(int offset, ref short data)
        {
            data = BitConverter.ToInt16(Read(offset, 2), 0);
        }
        public static void Read(int offset, ref ushort data)
        {
            data = BitConverter.ToUInt16(Read(offset, 2), 0);
        }
        public static void Read(int offset, ref int data)
        {
            data = BitConverter.ToInt32(Read(offset, 4), 0);
        }
        public static void Read(int offset, ref long data)
        {
            data = BitConverter.ToInt64(Read(offset, 8), 0);
        }
        public static void Read(int offset, ref float data)
        {
            data = BitConverter.ToSingle(Read(offset, 4), 0);
        }
        public static void Read(int offset, ref double data)
        {
            data = BitConverter.ToDouble(Read(offset, 8), 0);
        }

        public static byte[] getAll()
        {
            lock (thisLock)
            {
                if (initialized)
                {
                    Byte[] byteInfo = new Byte[PeltaFen.PeltaFenRegistry.Length];
                    Array.Copy(PeltaFenRegistry, 0, byteInfo, 0, PeltaFenRegistry.Length);
                    return byteInfo;
                }
                return null;
            }
        }
    }
}
