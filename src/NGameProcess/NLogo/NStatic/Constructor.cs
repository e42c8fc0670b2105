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

            // The sound module applies the saved options (their defaults at the first start).
            Common.SingletonClass<Sound.SoundModule>.Instance.Initialize();

            NGameObject.NObject.Static.Instance.Logo = new NGameObject.NObject.Logo();
            NFunction.LogoPopup.Initialize();

            NState.Static.CreateInstance();
            NGameObject.NObject.Static.Instance.Logo.State = NState.Static.Instance.CheckVersion;

            UnityEngine.Debug.Log("Logo Created.");
            return NGameObject.NObject.Static.Instance.Logo;
        }
    }
}
