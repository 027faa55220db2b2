namespace Fable3
{
    public enum F3BoolNames
    {
        /// <summary>
        /// As the first member it is 0, so default(F3BoolNames) is _NULL.
        /// </summary>
        _NULL
    }
}
