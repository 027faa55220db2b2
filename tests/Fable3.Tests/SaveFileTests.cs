/*
 * Round-trips record bytes through the packed save format by file path, through a Manager
 * instance, and between streams. The packed form starts with two big-endian 32-bit sizes, followed
 * by the packed data. The first size is the packed length, not counting these eight bytes, and the
 * second is the unpacked length.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fable3;
using Xunit;

public class SaveFileTests
{
    /// <summary>
    /// Records followed by enough incompressible bytes that packing takes several deflate chunks.
    /// </summary>
    private static byte[] Body()
    {
        byte[] filler = new byte[5000];
        // Seed 1 makes the filler the same on every run.
        new Random(1).NextBytes(filler);
        return PresetF3Ints.Gender.Male.ToCompleteArray.Concat(new F3Int(12, F3IntNames.Level, 21, 2).ToCompleteArray).Concat(filler).ToArray();
    }

    private static string TempFile()
    {
        return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    [Fact]
    public void CompressFileWritesSizesAndDecompressFileReadsItBack()
    {
        byte[] body = Body();
        string path = TempFile();
        Manager.CompressFile(body, path, body.Length, body.Length);
        byte[] raw = Manager.LoadFile(path);
        Assert.Equal(raw.Length - 8, BinaryPrimitives.ReadInt32BigEndian(raw));
        Assert.Equal(body.Length, BinaryPrimitives.ReadInt32BigEndian(raw.AsSpan(4)));
        Assert.Equal(body, Manager.DecompressFile(path));
        // Reading the raw file bytes as a stream gives the same body as unpacking by path.
        Assert.Equal(body, Manager.DECRYPTTOARRAY(new MemoryStream(raw)));
    }

    [Fact]
    public void InstanceKeepsSizesAndPacksTheEditedLastFile()
    {
        byte[] body = Body();
        string path = TempFile(), edited = TempFile();
        Manager.CompressFile(body, path, body.Length, body.Length);
        Manager manager = new Manager();
        KeyValuePair<int, int> sizes;
        Assert.Equal(body, manager.DecompressFile(path, out sizes));
        // The pair holds the unpacked size as Key and the packed size, which is the file length
        // minus the eight header bytes, as Value.
        Assert.Equal(new KeyValuePair<int, int>(body.Length, Manager.LoadFile(path).Length - 8), sizes);
        Assert.Equal(sizes.Key, manager.Decompressed);
        Assert.Equal(sizes.Value, manager.Compressed);
        Assert.Equal(body, manager.LastFile);

        byte[] changed = (byte[])body.Clone();
        // Flipping the last byte makes the edited body differ. The check then shows that
        // CompressFile(path) packs what SetLast stored, not the buffer read from the file.
        changed[body.Length - 1] ^= 0xFF;
        manager.SetLast(changed);
        manager.CompressFile(edited);
        Assert.Equal(changed, Manager.DecompressFile(edited));
    }

    [Fact]
    public void EncryptPacksAStreamThatDecryptUnpacks()
    {
        byte[] body = Body();
        MemoryStream packed = new MemoryStream();
        Manager.ENCRYPT(new MemoryStream(body), packed);
        byte[] save = packed.ToArray();
        // ENCRYPT writes the same two-size header as CompressFile, and both DECRYPTTOARRAY and
        // DECRYPT unpack the result.
        Assert.Equal(save.Length - 8, BinaryPrimitives.ReadInt32BigEndian(save));
        Assert.Equal(body.Length, BinaryPrimitives.ReadInt32BigEndian(save.AsSpan(4)));
        Assert.Equal(body, Manager.DECRYPTTOARRAY(new MemoryStream(save)));
        MemoryStream output = new MemoryStream();
        Manager.DECRYPT(new MemoryStream(save), output);
        Assert.Equal(body, output.ToArray());
    }
}
