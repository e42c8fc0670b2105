// Stands in for the community (cafe) SDK call: the SDK is not part of these scripts, so this keeps
// what it is asked and logs it.
namespace NGameProcess.NStatic.NFunction
{
    public static class NaverCafe
    {
        /// <summary>
        /// True once the community home was asked to show; false while it is only prepared.
        /// </summary>
        public static bool IsHomeOpen { get; private set; }

        /// <summary>
        /// Prepares the community view; with home set it also shows its home page (the field's
        /// menu button), without it only prepares it (the title's server join).
        /// </summary>
        public static void Open(bool home)
        {
            UnityEngine.Debug.Log("NaverCafe.Open home:" + home);
            IsHomeOpen = home;
        }
    }
}
