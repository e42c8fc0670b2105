/*
 * Static color tags, each a hex value in square brackets, for prefixing text with a color or a
 * grade color.
 */
namespace NGameObject.NObject.NField.NControl.NCommon
{
    public class TextColor
    {
        /// <summary>
        /// The fields are static but not readonly, so reassigning one changes it for every reader
        /// from then on.
        /// </summary>
        public static string Gray = "[777777]";
        public static string GrayHighlight = "[666666]";
        public static string Blue = "[00B0CA]";
        public static string Green = "[69A000]";
        public static string Orange = "[F37200]";
        public static string Red = "[E03519]";
		public static string Rare = "[22BBFF]";
		public static string Epic = "[AA11EE]";
		public static string Unique = "[FFC500]";
		public static string Legendary = "[AAEE00]";
	}
}
