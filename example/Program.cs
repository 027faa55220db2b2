/*
 * Command-line tool over a save file: a Manager instance unpacks the file into its LastFile
 * buffer. It then prints every integer and decimal record with its offset, or it overwrites the
 * value of one named record and packs the buffer back into the same file. An edit runs in this
 * order: unpack, find, set value, push into the buffer, SetLast, pack. CompressFile(path) writes
 * whatever buffer SetLast last stored.
 */
using System;
using System.Collections.Generic;
using Fable3;

/// <summary>
/// Lists the records of a save, or sets the first record of a name: SAVE [NAME VALUE].
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Any other argument count prints usage and exits with code 2, and a name with no record
        // exits with 1.
        if (args.Length != 1 && args.Length != 3)
        {
            Console.WriteLine("usage: SAVE [NAME VALUE]");
            return 2;
        }
        Manager manager = new Manager();
        KeyValuePair<int, int> sizes;
        manager.DecompressFile(args[0], out sizes);
        if (args.Length == 3)
        {
            F3Type record = null;
            // The name must spell an enum member exactly. Integer names are tried first, so
            // decimal records are searched only when that gives no record.
            if (Enum.IsDefined(typeof(F3IntNames), args[1]))
                record = Manager.GetF3IntsFromBufferbyName(Enum.Parse<F3IntNames>(args[1]), manager.LastFile).FIRST;
            if (record == null && Enum.IsDefined(typeof(F3FloatNames), args[1]))
                record = Manager.GetF3FloatsFromBufferbyName(Enum.Parse<F3FloatNames>(args[1]), manager.LastFile).FIRST;
            if (record == null)
            {
                Console.WriteLine("{0}: no such record in {1}", args[1], args[0]);
                return 1;
            }
            record.SetValue(int.Parse(args[2]));
            // The pushed result is stored with SetLast because the push may return a new array
            // instead of the buffer it was given.
            manager.SetLast(Manager.PushF3TypeIntoArray(record, manager.LastFile));
            manager.CompressFile(args[0]);
            Console.WriteLine("{0} set to {1} in {2}", args[1], args[2], args[0]);
            return 0;
        }
        // Key holds the unpacked size and Value the packed size.
        Console.WriteLine("compressed {0} bytes, decompressed {1} bytes", sizes.Value, sizes.Key);
        foreach (IMatch<int, F3Int> match in Manager.LoadAllIntegers(manager.LastFile))
            foreach (int offset in match.KEYS)
                Print(match[offset].Name.ToString(), offset, match[offset]);
        foreach (IMatch<int, F3Float> match in Manager.LoadAllFloats(manager.LastFile))
            foreach (int offset in match.KEYS)
                Print(match[offset].Name.ToString(), offset, match[offset]);
        return 0;
    }

    private static void Print(string name, int offset, F3Type record)
    {
        Console.WriteLine("{0} at {1}: value {2}, X {3}, Y {4}", name, offset,
            Manager.Convert.HexStringToNeatHexString(Manager.Convert.HexArrayToHexString(record.Value)), record.X, record.Y);
    }
}
