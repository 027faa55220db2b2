namespace Fable3
{
    /// <summary>
    /// The common surface of save fields. NAMETYPE lets callers tell integer fields from
    /// floating-point ones.
    /// </summary>
    public interface F3Type
    {
        byte[] Value { get; }
        byte X { get; }
        byte Y { get; }
        Nametype NAMETYPE { get; }
        void SetValue(int V);
        void SetValue(byte[] V);
        void SetX(byte X);
        void SetY(byte Y);
    }

    public enum Nametype
    {
        Int,
        Float
    }
}
