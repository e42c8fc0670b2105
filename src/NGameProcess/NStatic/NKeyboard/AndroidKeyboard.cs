// Stands in for the Android native keyboard bridge (a Java plug-in the scripts call): it keeps the
// open / text / done state the callers poll; no device keyboard is shown.
namespace NGameProcess.NStatic.NKeyboard
{
    public static class AndroidKeyboard
    {
        private static bool visible = false;
        private static bool done = false;
        private static string text = string.Empty;

        /// <summary>
        /// Shows the keyboard with empty text.
        /// </summary>
        public static void Open()
        {
            visible = true;
            done = false;
            text = string.Empty;
        }

        public static void Close()
        {
            visible = false;
        }

        public static bool _IsVisible() { return visible; }
        public static bool _IsDone() { return done; }
        public static string _GetText() { return text; }
    }
}
