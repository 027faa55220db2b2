/*
 * Holds one named two-byte decimal record found in a save buffer: its name, its value bytes and
 * its X and Y bytes. ToCompleteArray rebuilds the full byte run in the same layout that Manager's
 * float search reads, so the result can be written back at a match offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fable3
{
    public class F3Float : F3Type
    {
        F3FloatNames n;
        Byte x;
        Byte y;

        public Nametype NAMETYPE { get { return Nametype.Float; } }

        public F3FloatNames Name { get { return n; } }

        public byte[] Value { 
            get { return v; } 
        }

        public byte X{ get { return x; } }

        public byte Y { get { return y; } }

        public void SetValue(byte[] value)
        {
            this.v = value;
        }

        public void SetValue(int v)
        { 
            // Pads to at least two bytes with the high byte first, so 300 gives 01 2C.
            this.v = Manager.Convert.Int32ToHexArray(v, 2, 2);
        }

        byte[] v = new byte[3];

        public void SetX(byte newX)
        {
            x = newX;
        }

        public void SetY(byte newY)
        {
            y = newY;
        }


        /// <summary>
        /// Keeps the passed Value array itself, so later changes to that array show through Value.
        /// </summary>
        public F3Float(byte[] Value, F3FloatNames Name, byte X, byte Y)
        {
            v = Value;
            n = Name;
            x = X;
            y = Y;
        }


        /// <summary>
        /// The layout is name, F3FloatHeader, value, F3FloatInternal, X, F3FloatFinal, Y. With a
        /// two-byte value, X lands at name + 10 and Y at name + 14, which is where the search reads
        /// them.
        /// </summary>
        public byte[] ToCompleteArray
        {
            get
            {
                List<byte> Array = new List<byte>();
                Array.AddRange(Manager.Convert.ASCIIStringToHexArray(Name.ToString()));
                Array.AddRange(Manager.Data.F3FloatHeader);
                Array.AddRange(Value);
                Array.AddRange(Manager.Data.F3FloatInternal);
                Array.Add(X);
                Array.AddRange(Manager.Data.F3FloatFinal);
                Array.Add(Y);
                return Array.ToArray();
            }
        }

        public override string ToString()
        {
            return Manager.Convert.HexArrayToASCIIString(ToCompleteArray);
        }
    }

    
}
