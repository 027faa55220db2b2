/*
 * Builds record bytes with F3Int and F3Float and joins them into one buffer. The tests check that
 * the Manager lookups find each record of a name by its start offset and decode its value, X and
 * Y. They also check that pushing an edited record writes it back. The spelled-out byte arrays fix
 * the layout that follows each ASCII name.
 */
using System.Linq;
using System.Text;
using Fable3;
using Xunit;

public class RecordTests
{
    private static byte[] Concat(params byte[][] parts)
    {
        return parts.SelectMany(p => p).ToArray();
    }

    private static void AssertRecord(F3Type record, byte[] value, byte x, byte y)
    {
        Assert.Equal(value, record.Value);
        Assert.Equal(x, record.X);
        Assert.Equal(y, record.Y);
    }

    [Fact]
    public void FindsEachIntegerRecordOfANameByOffset()
    {
        byte[] first = new F3Int(12, F3IntNames.Level, 21, 2).ToCompleteArray;
        byte[] other = new F3Int(7, F3IntNames.Mana, 1, 1).ToCompleteArray;
        IMatch<int, F3Int> found = Manager.GetF3IntsFromBufferbyName(F3IntNames.Level,
            Concat(first, other, new F3Int(100000, F3IntNames.Level, 22, 3).ToCompleteArray));
        // Keys are the offsets where each matching record starts. The Mana record between the two
        // Level records is skipped, so the second key is the sum of the first two record lengths.
        Assert.Equal(new[] { 0, first.Length + other.Length }, found.KEYS);
        Assert.Same(found.VALUES[0], found.FIRST);
        // Integer values take three bytes, most significant first: 12 is 0, 0, 12 and 100000 is
        // 0x0186A0.
        AssertRecord(found.FIRST, new byte[] { 0, 0, 12 }, 21, 2);
        AssertRecord(found.VALUES[1], new byte[] { 1, 0x86, 0xA0 }, 22, 3);
    }

    [Fact]
    public void FindsEachDecimalRecordOfAName()
    {
        byte[] first = new F3Float(new byte[] { 0x3F, 0x80 }, F3FloatNames.Health, 30, 4).ToCompleteArray;
        IMatch<int, F3Float> found = Manager.GetF3FloatsFromBufferbyName(F3FloatNames.Health,
            Concat(first, new F3Float(new byte[] { 0x42, 0xC8 }, F3FloatNames.Health, 31, 5).ToCompleteArray));
        Assert.Equal(new[] { 0, first.Length }, found.KEYS);
        AssertRecord(found.FIRST, new byte[] { 0x3F, 0x80 }, 30, 4);
        AssertRecord(found.VALUES[1], new byte[] { 0x42, 0xC8 }, 31, 5);
    }

    [Fact]
    public void SearchGoesOnPastALongerNameThatStartsWithTheSearchedOne()
    {
        byte[] longer = new F3Int(5, F3IntNames.OxygenConsumptionRate, 1, 2).ToCompleteArray;
        // Oxygen is a prefix of OxygenConsumptionRate, yet the longer record at offset 0 is not
        // taken as an Oxygen record, and only the record after it is found.
        IMatch<int, F3Int> ints = Manager.GetF3IntsFromBufferbyName(F3IntNames.Oxygen,
            Concat(longer, new F3Int(100000, F3IntNames.Oxygen, 3, 4).ToCompleteArray));
        Assert.Equal(new[] { longer.Length }, ints.KEYS);
        AssertRecord(ints.FIRST, new byte[] { 1, 0x86, 0xA0 }, 3, 4);

        byte[] longerFloat = new F3Float(new byte[] { 1, 2 }, F3FloatNames.AgeLimit, 5, 6).ToCompleteArray;
        IMatch<int, F3Float> floats = Manager.GetF3FloatsFromBufferbyName(F3FloatNames.Age,
            Concat(longerFloat, new F3Float(new byte[] { 3, 4 }, F3FloatNames.Age, 7, 8).ToCompleteArray));
        Assert.Equal(new[] { longerFloat.Length }, floats.KEYS);
        AssertRecord(floats.FIRST, new byte[] { 3, 4 }, 7, 8);
    }

    [Fact]
    public void MoneyAmountTakesTheFourthHeaderByteAsItsTopByte()
    {
        byte[] tail = { 0, 2, 3, 1, 2, 3, 4, 1, 0, 1, 9, 0, 0, 0, 10 };
        byte[] money = Concat(Encoding.ASCII.GetBytes("MoneyAmount"), tail);
        // The tail is header 0, 2, 3, a fourth byte, three value bytes, the block 1, 0, 1, X,
        // three zeros and Y. For MoneyAmount the fourth byte becomes the top of a four-byte value
        // 1, 2, 3, 4, while Level reads only 2, 3, 4.
        AssertRecord(Manager.GetF3IntsFromBufferbyName(F3IntNames.MoneyAmount, money).FIRST, new byte[] { 1, 2, 3, 4 }, 9, 10);
        byte[] level = Concat(Encoding.ASCII.GetBytes("Level"), tail);
        AssertRecord(Manager.GetF3IntsFromBufferbyName(F3IntNames.Level, level).FIRST, new byte[] { 2, 3, 4 }, 9, 10);
    }

    [Fact]
    public void GenderRecordsTakeTheirOwnInternalBlock()
    {
        byte[] female = PresetF3Ints.Gender.Female.ToCompleteArray;
        // Gender has six letters, so its block starts at 6 + 7 = 13 and reads 1, 0, 0. A
        // five-letter Level record has 1, 0, 1 at offset 12.
        Assert.Equal(new byte[] { 1, 0, 0 }, female.Skip(13).Take(3));
        Assert.Equal(new byte[] { 1, 0, 1 }, new F3Int(1, F3IntNames.Level, 72, 13).ToCompleteArray.Skip(12).Take(3));
        AssertRecord(Manager.GetF3IntsFromBufferbyName(F3IntNames.Gender, female).FIRST, new byte[] { 0, 0, 1 }, 72, 13);
    }

    [Fact]
    public void LoadsEveryRecordOfTheBuffer()
    {
        byte[] buffer = Concat(new F3Int(5, F3IntNames.OxygenConsumptionRate, 1, 2).ToCompleteArray,
            new F3Int(6, F3IntNames.Oxygen, 3, 4).ToCompleteArray,
            new F3Float(new byte[] { 0x42, 0xC8 }, F3FloatNames.Health, 30, 4).ToCompleteArray);
        // One match comes back for each name present. The names are sorted as text because the
        // order of the matches is not relied on.
        Assert.Equal(new[] { F3IntNames.Oxygen, F3IntNames.OxygenConsumptionRate },
            Manager.LoadAllIntegers(buffer).Select(m => m.FIRST.Name).OrderBy(n => n.ToString()));
        Assert.Equal(new[] { F3FloatNames.Health }, Manager.LoadAllFloats(buffer).Select(m => m.FIRST.Name));
    }

    [Fact]
    public void RecordsAreBuiltThroughTheCommonSurface()
    {
        F3Type level = new F3Int(0, F3IntNames.Level, 0, 0);
        level.SetValue(100000);
        level.SetX(21);
        level.SetY(2);
        // An integer record after its name: header 0, 2, 3, a zero fourth byte, the value 1, 0x86,
        // 0xA0, the block 1, 0, 1, X, three zeros and Y.
        byte[] bytes = Concat(Encoding.ASCII.GetBytes("Level"), new byte[] { 0, 2, 3, 0, 1, 0x86, 0xA0, 1, 0, 1, 21, 0, 0, 0, 2 });
        Assert.Equal(bytes, ((F3Int)level).ToCompleteArray);
        // ToString is the Latin-1 decoding of those bytes, with one character per byte.
        Assert.Equal(Encoding.Latin1.GetString(bytes), level.ToString());

        F3Type health = new F3Float(new byte[2], F3FloatNames.Health, 0, 0);
        health.SetValue(new byte[] { 0x42, 0xC8 });
        health.SetX(30);
        health.SetY(4);
        // A decimal record has header 0, 2, 4, two value bytes, the block 0, 0, 1, 0, 0, then X,
        // three zeros and Y.
        Assert.Equal(Concat(Encoding.ASCII.GetBytes("Health"), new byte[] { 0, 2, 4, 0x42, 0xC8, 0, 0, 1, 0, 0, 30, 0, 0, 0, 4 }),
            ((F3Float)health).ToCompleteArray);
    }

    [Fact]
    public void PushWritesOverTheFirstRecordInPlaceForIntegersAndOnACopyForDecimals()
    {
        byte[] buffer = Concat(new F3Int(12, F3IntNames.Level, 21, 2).ToCompleteArray,
            new F3Float(new byte[] { 0x3F, 0x80 }, F3FloatNames.Health, 30, 4).ToCompleteArray,
            new F3Int(13, F3IntNames.Level, 22, 3).ToCompleteArray);
        byte[] before = (byte[])buffer.Clone();

        F3Type health = Manager.GetF3FloatsFromBufferbyName(F3FloatNames.Health, buffer).FIRST;
        // An integer set on a decimal record stores 0x42C8 as the two value bytes 0x42, 0xC8.
        health.SetValue(0x42C8);
        byte[] copy = Manager.PushF3TypeIntoArray(health, buffer);
        // Pushing a decimal record returns a new array and leaves the searched buffer unchanged.
        Assert.Equal(before, buffer);
        AssertRecord(Manager.GetF3FloatsFromBufferbyName(F3FloatNames.Health, copy).FIRST, new byte[] { 0x42, 0xC8 }, 30, 4);

        F3Type level = Manager.GetF3IntsFromBufferbyName(F3IntNames.Level, buffer).FIRST;
        level.SetValue(99);
        // Pushing an integer record writes into the given buffer and returns that same buffer, and
        // only the first Level record changes.
        Assert.Same(buffer, Manager.PushF3TypeIntoArray(level, buffer));
        IMatch<int, F3Int> levels = Manager.GetF3IntsFromBufferbyName(F3IntNames.Level, buffer);
        AssertRecord(levels.FIRST, new byte[] { 0, 0, 99 }, 21, 2);
        AssertRecord(levels.VALUES[1], new byte[] { 0, 0, 13 }, 22, 3);
    }
}
