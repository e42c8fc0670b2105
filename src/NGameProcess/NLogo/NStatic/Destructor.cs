namespace NGameProcess.NLogo.NStatic
{
    static class Destructor
    {
        /// <summary>
        /// Releases the logo scene and its states; the next logo starts from new ones.
        /// </summary>
        public static void Destroy()
        {
            UnityEngine.Debug.Log("Logo Destroying.");

            NGameObject.NObject.Static.Instance.Logo.OnRelease();
            NGameObject.NObject.Static.Instance.Logo = null;
            NState.Static.ReleaseInstance();

            UnityEngine.Debug.Log("Logo Destroyed.");
        }
    }
}
