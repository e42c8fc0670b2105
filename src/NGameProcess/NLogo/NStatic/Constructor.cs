namespace NGameProcess.NLogo.NStatic
{
    static class Constructor
    {
        /// <summary>
        /// Builds the logo scene: the logo object with its controls, the popup handlers, and the
        /// logo states, starting at the version check.
        /// </summary>
        public static NBase.NObject.IScene Create()
        {
            UnityEngine.Debug.Log("Logo Creating.");

            NGameObject.NObject.Static.Instance.Logo = new NGameObject.NObject.Logo();
            NFunction.LogoPopup.Initialize();

            NState.Static.CreateInstance();
            NGameObject.NObject.Static.Instance.Logo.State = NState.Static.Instance.CheckVersion;

            UnityEngine.Debug.Log("Logo Created.");
            return NGameObject.NObject.Static.Instance.Logo;
        }
    }
}
