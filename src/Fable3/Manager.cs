/*
 * Reads and writes save files made of two big-endian Int32 counts, the compressed size and then
 * the decompressed size, followed by zlib data. It also finds named records in the decompressed
 * bytes. A search looks for the ASCII name, checks fixed header bytes from Data that follow it,
 * and reads the value, X and Y at fixed offsets after the name. The Push methods write a record's
 * rebuilt bytes over its first match. The instance DecompressFile keeps the buffer and both
 * counts, so CompressFile(string) only works after it has run or after SetLast has supplied a
 * buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;



namespace Fable3
{
    public class Manager
    {
        /// <summary>
        /// Filled by the instance DecompressFile or by SetLast, and read by CompressFile(string).
        /// </summary>
        private byte[] Last;

        public byte[] LastFile { get { return Last; } }

        public void SetLast(byte[] Last)
        {
            this.Last = Last;
        }

        /// <summary>
        /// Both counts come from the last instance DecompressFile header. CompressFile(string)
        /// passes lastCompressed on as the chunk size and lastDecompressed into the new header.
        /// </summary>
        int lastCompressed;

        int lastDecompressed;

        public int Decompressed { get { return lastDecompressed; } }
        public int Compressed { get { return lastCompressed; } }



        /// <summary>
        /// Sizes the array from the file length, fills it with one Read call and closes the file.
        /// </summary>
        public static byte[] LoadFile(string Filename)
        {
            FileStream FS = File.OpenRead(Filename);
            byte[] Array = new byte[FS.Length];
            FS.Read(Array, 0, (int)FS.Length);
            FS.Close();
            return Array;
        }



        /// <summary>
        /// Closes output after writing, and DECRYPTTOARRAY closes input, so the caller can reuse
        /// neither stream.
        /// </summary>
        public static void DECRYPT(Stream input, Stream output)
        {

            byte[] Array = DECRYPTTOARRAY(input);
            output.Write(Array, 0, Array.Length);
            output.Close();
        }
        public static byte[] DECRYPTTOARRAY(Stream input)
        {
            // The header counts are read big-endian, so the bytes 00 00 01 00 give 256.
            EndianStream File = new EndianStream(input, Endianness.Big);
            int Compressed = File.ReadInt32();
            int Decompressed = File.ReadInt32();
            Console.WriteLine("Loaded Save. {0} Compressed bytes, {1} Decompressed bytes.", Compressed, Decompressed);

            Byte[] compressedBytes = File.ReadBytes(Compressed);
            // ZlibStream expects the zlib wrapper, which is the same framing Compress emits when
            // Header is true.
            Byte[] decompressedBytes = Ionic.Zlib.ZlibStream.UncompressBuffer(compressedBytes);
            // The result takes its length from the header. A MemoryStream over a fixed array can't
            // grow, so more decompressed bytes than the header allows throw NotSupportedException,
            // and fewer leave trailing zeros.
            Byte[] result = new Byte[Decompressed];
            MemoryStream memoryDecompressedFile = new MemoryStream(result);
            memoryDecompressedFile.Write(decompressedBytes, 0, decompressedBytes.Length);
            input.Close();
            return result;
        }

        public static void ENCRYPT(Stream input, Stream output)
        {
            EndianStream File = null;

            // Reading Length needs a seekable input. The bytes are read from input's current
            // position in a single call.
            byte[] Array = new byte[input.Length];
            input.Read(Array, 0, (int)input.Length);

            Byte[] compressedBytes = Ionic.Zlib.ZlibStream.CompressBuffer(Array);
            int decompressed = Array.Length;
            int compressed = compressedBytes.Length;
            // The extra eight bytes hold the two Int32 counts.
            int total = compressed + 8;
            Byte[] save = new Byte[total];
            input.Close();
            MemoryStream memoryCompressedFile = new MemoryStream(save);
            File = new EndianStream(memoryCompressedFile, Endianness.Big);
            File.WriteInt32(compressed);
            File.WriteInt32(decompressed);
            // EndianStream doesn't override WriteByte, so Stream's default sends each byte through
            // Write to the MemoryStream, right after the eight header bytes.
            for(int i = 0; i < compressed; i++)
            {
                File.WriteByte(compressedBytes[i]);
            }
            output.Write(save, 0, total);
            output.Close();
            Console.WriteLine("Encrypted Save. {0} Compressed Bytes, {1} Decompressed Bytes", total, decompressed);
        }

        /// <summary>
        /// New is the same reference as Array, so the caller's array is changed and then returned.
        /// The rebuilt bytes overwrite the record whose key comes first in Matches.
        /// </summary>
        public static byte[] PushF3IntIntoArray(F3Int Inject, byte[] Array)
        {
            byte[] New = Array;
            IMatch<int, F3Int> Matches = GetF3IntsFromBufferbyName(Inject.Name, New);
            int first = Matches.Keys.First();
            for(int x = first; x < first + Inject.ToCompleteArray.Length; x++)
            {
                New[x] = Inject.ToCompleteArray[x - first];
            }
            return New;
        }

        public static Boolean Matches(byte[] One, byte[] Two)
        {
            return One.SequenceEqual(Two);
        }



        /// <summary>
        /// Tries each start offset for the ASCII name and then checks three bytes after it against
        /// the start of F3Intheader. Every hit is keyed by the offset where the name starts.
        /// </summary>
        public static IMatch<int, F3Int> GetF3IntsFromBufferbyName(F3IntNames Name, byte[] Buffer)
        {
            IMatch<int, F3Int> F3IntsFound = new IMatch<int, F3Int>();
            byte[] NameInHex = Convert.ASCIIStringToHexArray(Name.ToString());
            for(int fi = 0; fi < Buffer.Length - NameInHex.Length; fi++)
            {
                bool Match = false;
                // The assignment records whether the first byte matched. Once any later byte
                // differs, Match stays false and the inner loop stops changing it.
                if(Match = Buffer[fi] == NameInHex[0])
                {
                    for(int w = 0; w < NameInHex.Length; w++)
                    {
                        if (Match)
                        {
                            Match = Buffer[fi + w] == NameInHex[w];
                        }
                    }
                }
                
                if (Match)
                {
                    int p = 0;
                    bool ContinueCheck = true;

                    // For MoneyAmount multi is 4, but its loop runs only to multi - 1, so both
                    // branches compare three header bytes. The difference between them is where
                    // the value starts.
                    int multi = 3;

                    if (Name == F3IntNames.MoneyAmount)
                    {
                        multi = 4;
                    }

                    // The body runs once because break ends it either way; ContinueCheck is false
                    // if any compared byte differed.
                    while (ContinueCheck)
                    {

                        if (Name != F3IntNames.MoneyAmount)
                        {
                            for (int j = fi + NameInHex.Length; j < fi + NameInHex.Length + multi; j++)
                            {
                                byte C = Buffer[j];
                                if (C != Data.F3Intheader[p]) { ContinueCheck = false; }
                                p++;
                            }
                        }
                        else
                        {
                            for (int j = fi + NameInHex.Length; j < fi + NameInHex.Length + multi - 1; j++)
                            {
                                byte C = Buffer[j];
                                if (C != Data.F3Intheader[p]) { ContinueCheck = false; }
                                p++;
                            }
                        }
                        break;
                    }
                    if(!ContinueCheck)
                    {
                        continue;
                    }
                        byte[] value = null;
                        // MoneyAmount takes four value bytes from name + 3, which overlaps the
                        // fourth header slot. Other names take three bytes from name + 4. For
                        // example, the bytes 00 01 2C become "00012C", which parses to 300.
                        if (Name == F3IntNames.MoneyAmount)
                        {
                            value = new byte[4] { Buffer[fi + NameInHex.Length + Data.F3Intheader.Length - 1], Buffer[fi + NameInHex.Length + Data.F3Intheader.Length], Buffer[fi + NameInHex.Length + Data.F3Intheader.Length + 1], Buffer[fi + NameInHex.Length + Data.F3Intheader.Length + 2] };
                        }
                        else
                        {
                            value = new byte[3] { Buffer[fi + NameInHex.Length + Data.F3Intheader.Length], Buffer[fi + NameInHex.Length + Data.F3Intheader.Length + 1], Buffer[fi + NameInHex.Length + Data.F3Intheader.Length + 2] };

                        }

                        string HexValue = Convert.HexArrayToHexString(value);
                        // X sits at name + 10 and Y at name + 14, past four header bytes, three
                        // value bytes, three F3IntInternal bytes, X and three F3IntFinal bytes.
                        byte X = Buffer[fi + NameInHex.Length + Data.F3Intheader.Length + Data.F3IntInternal.Length + 3];
                        byte Y = Buffer[fi + NameInHex.Length + Data.F3Intheader.Length + Data.F3IntInternal.Length + Data.F3IntFinal.Length + 4];
                        // Eight hex digits with the top bit set, as a MoneyAmount value can have,
                        // parse to a negative int.
                        F3Int F3 = new F3Int(Convert.HexStringToInt32(HexValue), Name, X, Y);

      
                            F3IntsFound.Add(fi, F3);
                        
                    
                    }
                    
                    
                    
            }
            return F3IntsFound;
        }

        

        /// <summary>
        /// Does the same scan for decimal records. An empty name is skipped by the length check,
        /// and all of F3FloatHeader must follow the name.
        /// </summary>
        public static IMatch<int, F3Float> GetF3FloatsFromBufferbyName(F3FloatNames Name, byte[] Buffer)
        {
            IMatch<int, F3Float> F3FloatsFound = new IMatch<int, F3Float>();
            byte[] NameInHex = Convert.ASCIIStringToHexArray(Name.ToString());
            if(NameInHex.Length > 0)
            {
                for (int fi = 0; fi < Buffer.Length - NameInHex.Length; fi++)
                {
                    bool Match = false;
                    if (Match = Buffer[fi] == NameInHex[0])
                    {
                        for (int w = 0; w < NameInHex.Length; w++)
                        {
                            if (Match)
                            {
                                Match = Buffer[fi + w] == NameInHex[w];
                            }
                        }
                    }

                    if (Match)
                    {
                        int p = 0;
                        bool Continue = true;


                        while (Continue)
                        {

                            for (int j = fi + NameInHex.Length; j < fi + NameInHex.Length + Data.F3FloatHeader.Length; j++)
                            {
                                byte C = Buffer[j];
                                if (C != Data.F3FloatHeader[p]) { Continue = false; }
                                p++;
                            }
                            break;
                        }
                        if (!Continue)
                        {
                            continue;
                        }

                        int Length = NameInHex.Length;
                        int Multi = 3;
                        // Value is the two bytes right after the header. X at name + 10 and Y at
                        // name + 14 follow five F3FloatInternal bytes and three F3FloatFinal
                        // bytes, the same layout F3Float.ToCompleteArray writes.
                        byte[] Value = new byte[2] { Buffer[fi + Length + Multi], Buffer[fi + Length + Multi + 1] };
                        byte X = Buffer[fi + Length + Multi + 7];
                        byte Y = Buffer[fi + Length + Multi + 11];

                        F3Float F3 = new F3Float(Value, Name, X, Y);

                       
                            F3FloatsFound.Add(fi, F3);
                        

                    }

                }


            }

            return F3FloatsFound;
        }

        public static List<IMatch<int,F3Int>> LoadAllIntegers(byte[] Buffer)
        {
            List<IMatch<int, F3Int>> Contents = new List<IMatch<int, F3Int>>();
            // Tries every name before zzzzzzz_NumberOfNames, _NULL included. Only names with at
            // least one hit are kept.
            for (int I = 0; I < (int)F3IntNames.zzzzzzz_NumberOfNames; I++)
            {
                F3IntNames Name = ((F3IntNames)I);
                IMatch<int, F3Int> TempResult = GetF3IntsFromBufferbyName(Name, Buffer);
                if (TempResult.Values.Count > 0)
                {
                    Contents.Add(TempResult);
                }
            }
            return Contents;
        }

        public static List<IMatch<int, F3Float>> LoadAllFloats(byte[] Buffer)
        {
            List<IMatch<int, F3Float>> Contents = new List<IMatch<int, F3Float>>();
            // Same sweep for decimal names, up to _NumberOfNames.
            for (int I = 0; I < (int)F3FloatNames._NumberOfNames; I++)
            {
                F3FloatNames Name = ((F3FloatNames)I);
                IMatch<int, F3Float> TempResult = GetF3FloatsFromBufferbyName(Name, Buffer);
                if (TempResult.Values.Count > 0)
                {
                    Contents.Add(TempResult);
                }
            }
            return Contents;
        }

        /// <summary>
        /// Works on a copy, unlike PushF3IntIntoArray, so the caller's array stays unchanged.
        /// </summary>
        public static byte[] PushF3FloatIntoArray(F3Float Inject, byte[] Array)
        {
            byte[] New = new byte[Array.Length];
            Array.CopyTo(New, 0);
            IMatch<int, F3Float> Matches = GetF3FloatsFromBufferbyName(Inject.Name, New);
            int first = Matches.Keys.First();
            for (int x = first; x < first + Inject.ToCompleteArray.Length; x++)
            {
                New[x] = Inject.ToCompleteArray[x - first];
            }
            return New;
        }

        /// <summary>
        /// These byte runs frame each record. The searches and ToCompleteArray both rely on their
        /// lengths, so changing a length moves every offset computed from it.
        /// </summary>
        public class Data
        {

            public static byte[] F3Intheader = new byte[4] { 0x00, 0x02, 0x03, 0x00 };
            public static byte[] F3IntInternal = new byte[3] { 0x01, 0x00, 0x01 };

            public static byte[] F3IntAlternateInternal = new byte[3] { 0x01, 0x00, 0x00 };
            /// <summary>
            /// All three bytes are zero, as are F3FloatFinal's three.
            /// </summary>
            public static byte[] F3IntFinal = new byte[3];
            public static byte[] F3FloatHeader = new byte[3] { 0x00, 0x02, 0x04 };
            public static byte[] F3FloatInternal = new byte[5] { 0x00, 0x00, 0x01, 0x00, 0x00 };
            public static byte[] F3FloatFinal = new byte[3];



        }

        public class Convert
        {



            /// <summary>
            /// Conversion.Hex gives upper-case digits with no leading zeros, so the string is
            /// padded to MinLength bytes and then to an even digit count, then cut to its low
            /// MaxLength bytes. 255 with MinLength 3 gives "0000FF".
            /// </summary>
            public static string Int32ToHexString(int In, int MinLength, int MaxLength)
            {
                string hex = Microsoft.VisualBasic.Conversion.Hex(In);

                while (hex.Length < MinLength * 2)
                {
                    hex = "0" + hex;
                }

                while (hex.Length % 2 != 0)
                {
                    hex = "0" + hex;
                }

                hex = hex.Remove(0, Math.Max(0, hex.Length - MaxLength * 2));

                return hex;
            }

            /// <summary>
            /// Gives two upper-case digits per byte, so {0x0A, 0xFF} gives "0AFF" and leading zeros
            /// survive.
            /// </summary>
            public static string HexArrayToHexString(byte[] Array)
            {
                string a = "";
                foreach (byte b in Array)
                {
                    a = a + b.ToString("X2");
                }

                return a;
            }
            /// <summary>
            /// Pads the same way as Int32ToHexString, then turns each digit pair into a byte with
            /// the high byte first. For example, 300 with MinLength 2 gives "012C" and then the
            /// bytes 01 2C.
            /// </summary>
            public static byte[] Int32ToHexArray(int In, int MinLength, int MaxLength)
            {

                string hex = Microsoft.VisualBasic.Conversion.Hex(In);

                while (hex.Length < MinLength * 2)
                {
                    hex = "0" + hex;
                }

                while (hex.Length % 2 != 0)
                {
                    hex = "0" + hex;
                }

                hex.Remove(MaxLength - 1);

                List<byte> Result = new List<byte>();

                for (int x = 0; x < hex.Length; x += 2)
                {
                    byte b = byte.Parse(hex.Substring(x, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                    Result.Add(b);
                }

                return Result.ToArray();
            }

            /// <summary>
            /// A value with the top bit set in eight digits comes back negative, and more than
            /// eight significant digits overflow.
            /// </summary>
            public static int HexStringToInt32(string In)
            {
                Int32 b = System.Convert.ToInt32(In, 16);
                return b;
            }

            /// <summary>
            /// Takes digit pairs from the start, so an odd-length string makes the last Substring
            /// throw.
            /// </summary>
            public static byte[] HexStringToHexArray(string Hex)
            {
                List<byte> Result = new List<byte>();

                for (int x = 0; x < Hex.Length; x = x + 2)
                {
                    string sub = Hex.Substring(x, 2);
                    byte toadd = Byte.Parse(sub, System.Globalization.NumberStyles.HexNumber);
                    Result.Add(toadd);
                }

                return Result.ToArray();
            }

            /// <summary>
            /// Conversion.Hex drops leading zeros, so a character gives exactly two digits only
            /// when its code is between 0x10 and 0xFF. For example, 'A' gives "41". ASCII letters,
            /// digits and underscores all fall in that range.
            /// </summary>
            public static string ASCIIStringToHexString(string ASCII)
            {
                string Result = "";
                foreach (char c in ASCII.ToCharArray())
                {
                    Result = Result + Microsoft.VisualBasic.Conversion.Hex((ushort)c);
                }

                return Result;
            }

            /// <summary>
            /// Maps each byte to the char with the same code, which reverses ASCIIStringToHexArray
            /// for such names.
            /// </summary>
            public static string HexArrayToASCIIString(byte[] Hex)
            {
                string Result = "";
                foreach (byte c in Hex)
                {
                    Result = Result + ((char)(c)).ToString();
                }
                return Result;
            }

            /// <summary>
            /// These are the name bytes the searches look for.
            /// </summary>
            public static byte[] ASCIIStringToHexArray(string ASCII)
            {
                return HexStringToHexArray(ASCIIStringToHexString(ASCII));
            }

            /// <summary>
            /// Puts a dash between digit pairs, so "0AFF" gives "0A-FF". An empty string makes the
            /// final Remove throw.
            /// </summary>
            public static string HexStringToNeatHexString(string N)
            {
                string a = "";

                for (int i = 0; i < N.Length; i = i + 2)
                {
                    a = a + N.Substring(i, 2) + "-";
                }
                a = a.Remove(a.Length - 1);
                return a;
            }
            
            public static string NeatHexStringToHexString(string N)
            {
                return N.Replace("-", "");
            }

        }

        /// <summary>
        /// The Int path changes the buffer passed in, while the Float path returns a new array. Any
        /// other type gets Buffer back untouched.
        /// </summary>
        public static byte[] PushF3TypeIntoArray(F3Type T, byte[] Buffer)
        {
            switch (T.NAMETYPE)
            {
                case Nametype.Float:
                    return PushF3FloatIntoArray(T as F3Float, Buffer);
                case Nametype.Int:
                    return PushF3IntIntoArray(T as F3Int, Buffer);
                default:
                    return Buffer;
            }
        }


        /// <summary>
        /// Reads the two big-endian counts and then the compressed bytes with one Read call. It
        /// inflates them expecting the zlib header, using the decompressed count as the chunk size.
        /// </summary>
        public static byte[] DecompressFile(string Filename)
        {

            using Stream input = File.OpenRead(Filename);
            EndianStream es = new EndianStream(input, Endianness.Big);
            int compressed = es.ReadInt32();
            int decompressed = es.ReadInt32();
            byte[] c = new byte[compressed];
            es.Read(c, 0, compressed);



            byte[] outFile = Decompress(c, decompressed, true);

            input.Close();


            return outFile;
        }

        /// <summary>
        /// Also keeps a copy of the result in Last, along with both counts, so CompressFile(string)
        /// can write it back later. Sizes has the decompressed count as Key and the compressed
        /// count as Value.
        /// </summary>
        public byte[] DecompressFile(string Filename, out KeyValuePair<int,int> Sizes)
        {

            using Stream input = File.OpenRead(Filename);
            EndianStream es = new EndianStream(input, Endianness.Big);
            int compressed = es.ReadInt32();
            int decompressed = es.ReadInt32();
            byte[] c = new byte[compressed];
            es.Read(c, 0, compressed);
            byte[] outFile = Decompress(c, decompressed, true);
            input.Close();
            this.Last = new byte[decompressed];
            outFile.CopyTo(this.Last, 0);
            this.lastCompressed = compressed;
            this.lastDecompressed = decompressed;
            Sizes = new KeyValuePair<int, int>(this.Decompressed,this.Compressed);
            return outFile;
        }

        /// <summary>
        /// Needs Last and both counts to be set first; the old compressed size serves only as
        /// Compress's chunk size.
        /// </summary>
        public void CompressFile(string Filename)
        {
            CompressFile(this.Last, Filename, this.Compressed, this.Decompressed);
        }

        /// <summary>
        /// The header gets the new compressed length, c.Length, and the decompressed argument as it
        /// was passed.
        /// </summary>
        public static void CompressFile(byte[] Buffer, string Filename, int compressed, int decompressed)
        {




            byte[] c = Compress(Buffer, compressed);
            // File.OpenWrite doesn't truncate, so deleting the file first keeps bytes of a longer
            // old file from trailing the new data.
            if (File.Exists(Filename))
            {
                File.Delete(Filename);
            }

            Stream output = File.OpenWrite(Filename);

            EndianStream es = new EndianStream(output, Endianness.Big);
            es.WriteInt32(c.Length);
            es.WriteInt32(decompressed);
            es.Write(c, 0, c.Length);
            output.Close();

        }

        /// <summary>
        /// Deflates in two phases, None and then Finish. Each pass resets the output window to the
        /// whole buffer, and every byte a pass produces is appended to mem, so outputSize sets only
        /// the chunk size and not the result length.
        /// </summary>
        private static byte[] Compress(byte[] decompressed, int outputSize)
        {

            byte[] buffer = new byte[outputSize];

            // True wraps the deflate data in the zlib header and checksum that Decompress and
            // UncompressBuffer expect.
            bool Header = true;

            //Zlib
            byte[] input = decompressed;
            int length = input.Length;
            {

                using (MemoryStream mem = new MemoryStream())
                {
                    {
                        Ionic.Zlib.ZlibCodec cs = new Ionic.Zlib.ZlibCodec();
                        cs.InitializeDeflate(Ionic.Zlib.CompressionLevel.BestCompression, Header);
                        cs.InputBuffer = input;
                        cs.CompressLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                        cs.AvailableBytesIn = length;
                        cs.NextIn = 0;
                        cs.OutputBuffer = buffer;

                        foreach (var flush in new[] { Ionic.Zlib.FlushType.None, Ionic.Zlib.FlushType.Finish })
                        {
                            int len = 0;
                            // The None phase repeats while input remains or the last pass filled
                            // the window. A pass that fills all 4096 bytes of a 4096-byte window
                            // leaves AvailableBytesOut at 0 and forces another pass. The Finish
                            // phase repeats until a pass writes nothing.
                            do
                            {
                                cs.AvailableBytesOut = outputSize;
                                cs.NextOut = 0;
                                cs.Deflate(flush);

                                len = outputSize - cs.AvailableBytesOut;
                                if (len > 0)
                                    mem.Write(buffer, 0, len);

                            } while(flush == Ionic.Zlib.FlushType.None && (cs.AvailableBytesIn != 0 || cs.AvailableBytesOut == 0)  ||  flush == Ionic.Zlib.FlushType.Finish && len != 0);
                        }

                        // Runs only after all output has been copied into mem.
                        cs.EndDeflate();
                        mem.Flush();


                        byte[] final = mem.ToArray();

                        return final;


                    }
                }




            }
        }

        /// <summary>
        /// Mirrors Compress using Inflate. Output longer than outputSize is still collected across
        /// passes, so the result's length is whatever the data inflates to.
        /// </summary>
        private static byte[] Decompress(byte[] compressed, int outputSize, bool Header)
        {

            byte[] buffer = new byte[outputSize];

            //Zlib

            {
                using (MemoryStream mem = new MemoryStream())
                {
                    {

                        Ionic.Zlib.ZlibCodec cs = new Ionic.Zlib.ZlibCodec();
                        cs.InitializeInflate(Header);
                        cs.CompressLevel = Ionic.Zlib.CompressionLevel.BestCompression;
                        cs.InputBuffer = compressed;
                        cs.AvailableBytesIn = compressed.Length;
                        cs.NextIn = 0;
                        cs.OutputBuffer = buffer;

                        foreach (var flush in new[] { Ionic.Zlib.FlushType.None, Ionic.Zlib.FlushType.Finish })
                        {
                            int len = 0;

                            do
                            {
                                cs.AvailableBytesOut = outputSize;
                                cs.NextOut = 0;

                                cs.Inflate(flush);

                                len = outputSize - cs.AvailableBytesOut;

                                if (len > 0)
                                    mem.Write(buffer, 0, len);

                            } while(flush == Ionic.Zlib.FlushType.None && (cs.AvailableBytesIn != 0 || cs.AvailableBytesOut == 0) || flush == Ionic.Zlib.FlushType.Finish && len != 0);



                        }

                        cs.EndInflate();


                        return mem.ToArray();
                    }


                }

            }
        }


        
    }



   


    /// <summary>
    /// Ready-made F3Int records whose numbers are passed to the constructor as they stand.
    /// </summary>
    public class PresetF3Ints
    {
        public PresetF3Ints() { }

        public class Gender
        {

            public Gender() { }

            public static F3Int Male = new F3Int(2, F3IntNames.Gender, 74, 13);
            public static F3Int Female = new F3Int(1, F3IntNames.Gender, 72, 13);
        }
    }
}
