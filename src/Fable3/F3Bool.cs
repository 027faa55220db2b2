namespace Fable3
{
    /// <summary>
    /// A one-byte value with its name and its X and Y position bytes.
    /// </summary>
    public class F3Bool
    {
        private byte value;
        private byte x, y;
        private F3BoolNames name;
    }
}
