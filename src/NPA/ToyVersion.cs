namespace NPA
{

    /// <summary>
    /// Toy version.
    /// </summary>
    public static class ToyVersion
    {
        /// <summary>
        /// The version of Toy for Unity, 1.1.31.
        /// </summary>
        public const string VERSION = "1.1.31";
    }

}
