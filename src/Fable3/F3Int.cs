using System;
using System.Collections.Generic;
using System.Linq;

namespace Fable3
{
    public partial class F3Int : F3Type
    {
        /// <summary>
        /// The two position bytes. ToCompleteArray writes X after the internal block and Y as the
        /// very last byte.
        /// </summary>
        private byte x, y;
        private F3IntNames n;

        /// <summary>
        /// Sets the value at the array level.
        /// </summary>
        /// <param name="V"></param>
        public void SetValue(byte[] V)
        {
            // The array is stored as given, not copied, and written unchanged by ToCompleteArray.
            // Its length therefore sets the length of the value field in the output.
            v = V;
        }

        /// <summary>
        /// Type of name
        /// </summary>
        public Nametype NAMETYPE { get { return Nametype.Int; } }

        /// <summary>
        /// Gets the value of this object.
        /// </summary>
        public byte[] Value { get { return v; } }

        /// <summary>
        /// Gets the X of this object
        /// </summary>
        public byte X { get { return x; } }

        /// <summary>
        /// Gets the Y of this object
        /// </summary>
        public byte Y { get { return y; } }

        /// <summary>
        /// Returns the name of this object
        /// </summary>
        public F3IntNames Name { get { return n; } }

        /// <summary>
        /// Sets the value of this object.
        /// </summary>
        /// <param name="newValue"></param>
        public void SetValue(int newValue)
        {
            // This uses the same conversion as the constructor, so the value field keeps the shape
            // that Int32ToHexArray gives with 3, 3.
            v = Manager.Convert.Int32ToHexArray(newValue,3,3);
        }

        /// <summary>
        /// Changes the X value of this object.
        /// </summary>
        /// <param name="newX"></param>
        public void SetX(byte newX)
        {
            x = newX;
        }

        /// <summary>
        /// Changes the Y value of this object.
        /// </summary>
        /// <param name="newY"></param>
        public void SetY(byte newY)
        {
            y = newY;
        }
    }

    public partial class F3Int
    {
        /// <summary>
        /// This default is replaced in the constructor, so every instance starts from the converted
        /// value.
        /// </summary>
        private byte[] v = new byte[3];
        
        /// <summary>
        /// Creates a F3Int object with the specified values
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="Name"></param>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        public F3Int(int Value, F3IntNames Name, byte X, byte Y)
        {
            v = Manager.Convert.Int32ToHexArray(Value,3,3);
            n = Name;
            x = X;
            y = Y;
        }

        /// <summary>
        /// Gets this object ready for an actual Fable 3 save.
        /// </summary>
        public byte[] ToCompleteArray
        {
            get
            {
                // The order of these appends is the record layout: name, header, value, internal
                // block, X, final block, Y. Reordering them changes the bytes written.
                List<byte> l = new List<byte>();
                // The enum member name itself is written as ASCII, so renaming a member changes
                // the saved bytes.
                l.AddRange(Manager.Convert.ASCIIStringToHexArray(Name.ToString()));
                l.AddRange(Manager.Data.F3Intheader);
                l.AddRange(Value);
                byte[] internalBlock = Manager.Data.F3IntInternal;
                // Gender is the only name that takes the alternate internal block. Every other
                // name shares the default one.
                if (Name == F3IntNames.Gender)
                    internalBlock = Manager.Data.F3IntAlternateInternal;
                l.AddRange(internalBlock);
                l.Add(X);
                l.AddRange(Manager.Data.F3IntFinal);
                l.Add(Y);
                return l.ToArray();
            }
        }

        /// <summary>
        /// Converts the bytes of this object to a Fable 3 style ASCII string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Manager.Convert.HexArrayToASCIIString(ToCompleteArray);
        }
    }

    /// <summary>
    /// A dictionary that also keeps its keys and values in two lists, in the order they were added.
    /// </summary>
    public class IMatch<X,Y> : Dictionary<X,Y>
    {
        private List<X> k = new List<X>();
        private List<Y> v = new List<Y>();

        public List<X> KEYS { get { return k; } }
        public List<Y> VALUES { get { return v; } }

        /// <summary>
        /// This hides rather than overrides the base Add. Entries added through a Dictionary
        /// reference, and any removals, never reach KEYS or VALUES.
        /// </summary>
        public new void Add(X Key, Y Value)
        {
            k.Add(Key);
            v.Add(Value);
            base.Add(Key, Value);
        }

        /// <summary>
        /// IndexOf of the first key is always 0, so this is VALUES[0]. With no entries it returns
        /// default(Y).
        /// </summary>
        public Y FIRST { get { if (VALUES.Count > 0) return VALUES[KEYS.IndexOf(KEYS.First())]; return default(Y); } }

    }
}
