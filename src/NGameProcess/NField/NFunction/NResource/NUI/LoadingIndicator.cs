namespace NGameProcess.NField.NFunction.NResource.NUI
{
    /// <summary>
    /// Waiting indicator while the game waits on a server or store answer: touches are blocked
    /// until Hide. Showing it is a loading start, so the onUnload listeners clear their caches.
    /// </summary>
    public static class LoadingIndicator
    {
        public static event System.Action onUnload;

        private static bool visible = false;

        /// <summary>
        /// A second Show while it is up changes nothing.
        /// </summary>
        public static void Show()
        {
            if (visible)
                return;
            visible = true;

            if (null != onUnload)
                onUnload();

            if (null != UIBase.InputBlocker.Instance)
                UIBase.InputBlocker.Instance.Enable();
        }

        public static void Hide()
        {
            if (false == visible)
                return;
            visible = false;

            if (null != UIBase.InputBlocker.Instance)
                UIBase.InputBlocker.Instance.Disable();
        }
    }
}
