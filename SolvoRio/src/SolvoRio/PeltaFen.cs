/*
 * Keeps one process-wide byte array that other code reads and writes by offset, with a single lock
 * around each access. Typed writes turn values into bytes with BitConverter and go through the
 * byte-array Write, which adds the padding shift. Typed reads do the reverse through Read.
 * WriteDirect and setPaddingData skip the shift, so network payloads land at raw indices.
 * initialize must run first: until then array writes are dropped and array reads return null.
 * updateAllValues polls every model class whose loaded flag is set.
 */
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
            // The value passed in is reduced by one, so padding 5 shifts Write(10, …) to index 14,
            // while both 0 and 1 mean no shift.
            if (padding != 0) PeltaFen.padding = padding - 1; else PeltaFen.padding = 0;
            initialized = true;
        }

        public static void reset()
        {
            // Gives a zeroed array of the same length and keeps padding. It must follow
            // initialize, since it reads the current array's length.
            PeltaFen.PeltaFenRegistry = new byte[PeltaFen.PeltaFenRegistry.Length];
            initialized = true;
        }

        /// <summary>
        /// counter goes up by one on every call, whether or not any class is loaded. Each class's
        /// updateValues runs in the order listed.
        /// </summary>
        public static void updateAllValues()
        {
            counter++;
            if (ADF.loaded) ADF.updateValues();
            if (Airspeed.loaded) Airspeed.updateValues();
            if (Altimeter.loaded) Altimeter.updateValues();
            if (AMP.loaded) AMP.updateValues();
            if (AltLoad.loaded) AltLoad.updateValues();
            if (Anunciator.loaded) Anunciator.updateValues();
            if (Attitude.loaded) Attitude.updateValues();
            if (Attitude2.loaded) Attitude2.updateValues();
            if (BaronManpress1.loaded) BaronManpress1.updateValues();
            if (BaronManpress2.loaded) BaronManpress2.updateValues();
            if (CHT.loaded) CHT.updateValues();
            if (Clock.loaded) Clock.updateValues();
            if (Compass.loaded) Compass.updateValues();
            if (EGT.loaded) EGT.updateValues();
            if (EGT_CHT.loaded) EGT_CHT.updateValues();
            if (Egt_FuelFlow.loaded) Egt_FuelFlow.updateValues();
            if (FlapsTrim.loaded) FlapsTrim.updateValues();
            if (Fuel.loaded) Fuel.updateValues();
            if (Fuel_Left.loaded) Fuel_Left.updateValues();
            if (Fuel_Right.loaded) Fuel_Right.updateValues();
            if (Heading.loaded) Heading.updateValues();
            if (HSI.loaded) HSI.updateValues();
            if (LandingGear.loaded) LandingGear.updateValues();
            if (ManFuelPress.loaded) ManFuelPress.updateValues();
            if (OAT.loaded) OAT.updateValues();
            if (OIL.loaded) OIL.updateValues();
            if (Oil_Press.loaded) Oil_Press.updateValues();
            if (Oil_Temp.loaded) Oil_Temp.updateValues();
            if (RMI.loaded) RMI.updateValues();
            if (Tachometer.loaded) Tachometer.updateValues();
            if (Turbo.loaded) Turbo.updateValues();
            if (TurnCoordinator.loaded) TurnCoordinator.updateValues();
            if (VAC.loaded) VAC.updateValues();
            if (VAC_AMP.loaded) VAC_AMP.updateValues();
            if (VOR1.loaded) VOR1.updateValues();
            if (VOR2.loaded) VOR2.updateValues();
            if (VSI.loaded) VSI.updateValues();
            if (ITT.loaded) ITT.updateValues();
            if (Torque.loaded) Torque.updateValues();
            if (PropRPM.loaded) PropRPM.updateValues();
            if (TurbineFuelFlow.loaded) TurbineFuelFlow.updateValues();
        }

        /// <summary>
        /// Copies from index 0 with no padding shift, overwriting the first data.Length bytes, and
        /// takes no lock.
        /// </summary>
        public static void setPaddingData(byte[] data)
        {
            Array.Copy(data, 0, PeltaFenRegistry, 0, data.Length);
        }

        /// <summary>
        /// Drops the write when not initialized. An offset+padding+length past the end makes
        /// Array.Copy throw instead of writing part of the data.
        /// </summary>
        public static void Write(int offset, byte[] data)
        {
            lock (thisLock)
            {
                if (initialized)
                    Array.Copy(data, 0, PeltaFenRegistry, offset + padding, data.Length);
            }
        }
        /// <summary>
        /// Uses the offset exactly as given, which is what the network receiver relies on for its
        /// incoming offsets.
        /// </summary>
        public static void WriteDirect(int offset, byte[] data)
        {
            lock (thisLock)
            {
                if (initialized)
                    Array.Copy(data, 0, PeltaFenRegistry, offset, data.Length);
            }
        }

        /// <summary>
        /// Offset 5, bit 3, true ORs 0x08 into byte 5+padding, and false ANDs it with 0xF7. Bits 8
        /// to 31 leave the byte unchanged because the byte cast discards the shifted bit.
        /// </summary>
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
        /// <summary>
        /// These overloads differ only in width: 2, 4 or 8 bytes in BitConverter order, placed
        /// through the padded Write.
        /// </summary>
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

        /// <summary>
        /// Returns a fresh copy, so callers may change it freely. It returns null before
        /// initialize.
        /// </summary>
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
        /// <summary>
        /// Each typed read fetches exactly the width of its type from the padded offset and decodes
        /// it in BitConverter order.
        /// </summary>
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

        /// <summary>
        /// Snapshots the whole array by raw index, padding area included, so an index in the result
        /// is an unshifted offset.
        /// </summary>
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
