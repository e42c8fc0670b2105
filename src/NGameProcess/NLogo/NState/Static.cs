namespace NGameProcess.NLogo.NState
{
    /// <summary>
    /// Holds one instance of each logo state for the logo scene. The states compare what they
    /// return against these shared instances, so Instance is created with the scene and dropped
    /// with it.
    /// </summary>
    public class Static
    {
        private CheckVersion checkVersion = new CheckVersion();
        private LoadTitle loadTitle = new LoadTitle();
        private CompleteLoadTitle completeLoadTitle = new CompleteLoadTitle();

        static Static instance = null;
        public static Static Instance { get { return instance; } }
        public static void CreateInstance() { instance = new Static(); }
        public static void ReleaseInstance() { instance = null; }

        public CheckVersion CheckVersion { get { return checkVersion; } }
        public LoadTitle LoadTitle { get { return loadTitle; } }
        public CompleteLoadTitle CompleteLoadTitle { get { return completeLoadTitle; } }
    }
}
