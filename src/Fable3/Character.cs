namespace Fable3
{
    public class Character
    {
        /// <summary>
        /// Callers get the stored object itself, so its setters change this character's gender.
        /// </summary>
        private F3Int gender = PresetF3Ints.Gender.Male;

        public F3Int Gender { get { return gender; } }
    }
}
