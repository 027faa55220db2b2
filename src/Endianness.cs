/// <summary>
/// A byte-order choice. Big is 0 and Little is 1 by declaration order.
/// </summary>
public enum Endianness
{
    Big,
    Little
}
