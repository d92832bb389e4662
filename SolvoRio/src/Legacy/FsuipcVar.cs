/*
 * Holds one value read from or written to a hex-addressed memory offset, together with its byte
 * size and a one-letter type code that says which of the typed result fields is meaningful. The
 * constructors strip a "0x" prefix from the offset and set the type code. serialize and populate
 * turn the object into a pipe-separated line and back, and both choose the value field by that
 * same code.
 */
using System;

namespace Legacy
{
    class FsuipcVar
    {
        public int size { get; set; }
        /// <summary>
        /// Kept as a hex digit string with no "0x" prefix when it comes through setOffset. populate
        /// assigns it directly, so a prefixed value arriving that way stays prefixed and getOffset
        /// will fail to parse it.
        /// </summary>
        public string offset;
        /// <summary>
        /// Type codes are b, s, i, l, f, d and r, for byte, short, int, long, float, double and raw
        /// string. "u" marks an object whose value was never typed, and serialize writes such an
        /// object with the value 0.
        /// </summary>
        public string type = "u";
        public byte resultByte { get; set; }
        public short resultShort { get; set; }
        public int resultInt { get; set; }
        public long resultLong { get; set; }
        public double resultDouble { get; set; }
        public float resultFloat { get; set; }
        public string resultRaw;
        public int token { get; set; }
        public bool toWrite = false;

        /// <summary>
        /// Any "0x" in the text makes it drop the first two characters, so "0x1A2" becomes "1A2",
        /// while "1A2" is kept as given.
        /// </summary>
        public void setOffset(string val)
        {
            if (val.IndexOf("0x") != -1)
                offset = val.Substring(2);
            else
                offset = val;
        }

        /// <summary>
        /// Parses the stored digits as hexadecimal, so "1A2" gives 418. A null offset or one with
        /// non-hex characters throws, because nothing here catches it.
        /// </summary>
        public int getOffset()
        {
            return int.Parse(offset, System.Globalization.NumberStyles.HexNumber);
        }

        public FsuipcVar()
        {

        }

        /// <summary>
        /// Each typed constructor fixes the type code from the overload chosen, so an int argument
        /// always yields "i" even if size says otherwise; size is stored without any check.
        /// </summary>
        public FsuipcVar(string offset, int size, byte result)
        {
            setOffset(offset);
            this.size = size;
            this.resultByte = result;
            type = "b";
        }
        public FsuipcVar(string offset, int size, short result)
        {
            setOffset(offset);
            this.size = size;
            this.resultShort = result;
            type = "s";
        }

        public FsuipcVar(string offset, int size, int result)
        {
            setOffset(offset);
            this.size = size;
            this.resultInt = result;
            type = "i";
        }

        public FsuipcVar(string offset, int size, long result)
        {
            setOffset(offset);
            this.size = size;
            this.resultLong = result;
            type = "l";
        }

        public FsuipcVar(string offset, int size, float result)
        {
            setOffset(offset);
            this.size = size;
            this.resultFloat = result;
            type = "f";
        }
        public FsuipcVar(string offset, int size, double result)
        {
            setOffset(offset);
            this.size = size;
            this.resultDouble = result;
            type = "d";
        }
        public FsuipcVar(string offset, int size, string result)
        {
            setOffset(offset);
            this.size = size;
            this.resultRaw = result;
            type = "r";
        }

        /// <summary>
        /// Builds a value from text, such as a line field, and parses it with the given code. Parse
        /// errors throw from here, unlike populate. An unknown code keeps that code and leaves
        /// every result field at its default.
        /// </summary>
        public FsuipcVar(string offset, int size, string result,string type)
        {
            setOffset(offset);
            this.size = size;
            this.type = type;
            switch(this.type)
            {
                case "b":
                    resultByte = byte.Parse(result);
                    break;
                case "s":
                    resultShort = short.Parse(result);
                    break;
                case "i":
                    resultInt = int.Parse(result);
                    break;
                case "l":
                    resultLong = long.Parse(result);
                    break;
                case "d":
                    resultDouble = double.Parse(result);
                    break;
                case "f":
                    resultFloat = float.Parse(result);
                    break;
                case "r":
                    resultRaw = result;
                    break;
            }
        }


        /// <summary>
        /// The setResult overloads only replace a value and never change type. serialize therefore
        /// still emits the field that matches the constructor's code, not the one set last.
        /// </summary>
        public void setResult(byte result)
        {
            this.resultByte = result;
        }
        public void setResult(short result)
        {
            this.resultShort = result;
        }

        public void setResult(int result)
        {
            this.resultInt = result;
        }

        public void setResult(long result)
        {
            this.resultLong = result;
        }

        public void setResult(float result)
        {
            this.resultFloat = result;
        }
        public void setResult(double result)
        {
            this.resultDouble = result;
        }
        public void setResult(string result)
        {
            this.resultRaw = result;
        }

        /// <summary>
        /// Produces "offset|size|offset|value|type", so offset "1A2", size 4, resultInt 7 and type
        /// "i" give "1A2|4|1A2|7|i". Numbers use the current culture's ToString, so reading them
        /// back in populate works only under the same culture.
        /// </summary>
        public string serialize()
        {
            switch (type)
            {
                case "b":
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|"
                        + this.resultByte.ToString() + "|"
                        + this.type;
                case "s":
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|"
                        + this.resultShort.ToString() + "|"
                        + this.type;
                case "i":
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|"
                        + this.resultInt.ToString() + "|"
                        + this.type;
                case "l":
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|"
                        + this.resultLong.ToString() + "|"
                        + this.type;
                case "d":
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|"
                        + this.resultDouble.ToString() + "|"
                        + this.type;
                case "f":
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|"
                        + this.resultFloat.ToString() + "|"
                        + this.type;
                case "r":
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|"
                        + this.resultRaw + "|"
                        + this.type;
                default:
                    return this.offset.ToString() + "|"
                        + this.size.ToString() + "|"
                        + this.offset.ToString() + "|0|u";
            }
        }

        /// <summary>
        /// Reverses serialize. Fields 0, 1, 3 and 4 are read and field 2 is ignored.
        /// </summary>
        public void populate(String var)
        {
            String[] reg = var.Split('|');
            // If the line has fewer than five fields, the exception is swallowed after the earlier
            // fields are assigned: "1A2|4" updates offset and size but keeps the old type.
            try
            {
                offset = reg[0];
                size = int.Parse(reg[1]);
                type = reg[4];
            }
            catch (Exception) { }

            // The switch uses whatever type is now set, possibly the old one. A bad or missing
            // value field is swallowed and leaves the previous value untouched.
            try
            {
                switch (type)
                {
                    case "b":
                        resultByte = byte.Parse(reg[3]);
                        break;
                    case "s":
                        resultShort = short.Parse(reg[3]);
                        break;
                    case "i":
                        resultInt = int.Parse(reg[3]);
                        break;
                    case "l":
                        resultLong = long.Parse(reg[3]);
                        break;
                    case "d":
                        resultDouble = double.Parse(reg[3]);
                        break;
                    case "f":
                        resultFloat = float.Parse(reg[3]);
                        break;
                    case "r":
                        resultRaw = reg[3];
                        break;
                }
            }
            catch (Exception) { }

        }
    }
}
