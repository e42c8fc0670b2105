using UnityEngine;

namespace NHandler
{
    /// <summary>
    /// The game's root component, the one the player starts with. It hands itself to NBase as the
    /// root behaviour, posts the logo scene as the first one, and runs the process updater on
    /// every frame.
    /// </summary>
    public partial class Main : Common.SingletonMonoBehaviour<Main>
    {
        /// <summary>
        /// The screen size at start, before any scene changes the resolution.
        /// </summary>
        public int ScreenWidth { get; private set; }
        public int ScreenHeight { get; private set; }

        /// <summary>
        /// The device model, sent with the login.
        /// </summary>
        public string DeviceInfo { get { return SystemInfo.deviceModel; } }

        void Awake()
        {
            this.ScreenWidth = Screen.width;
            this.ScreenHeight = Screen.height;

            // The file cache tables the game reads are declared before any scene opens them.
            NBase.NFileCache.NFunction.Config.DeclareSchema("Option");
            NBase.NFileCache.NFunction.Config.DeclareSchema("RemoveAccount");
            NBase.PlayerPrefs.DeclareSchema();

            // The logic traces through the game's log, and joins the Local service (this machine).
            Logic.NSystem.Static.Open(new Logic.NSystem.InfraTrace());
            Logic.NRegion.Setup.Open("Local");

            // Every table is made, with its loader registered, before the title loads them; then
            // the strategy registers that the tables' rows resolve to.
            Logic.Static.Construct();
            new ClientLogic.Table.Construct();
            NGameProcess.NStatic.Facade.Construct();

            NBase.Static.Instance.Open(this);
        }

        void Start()
        {
            NGameProcess.NLogo.Facade.Start();
        }

        void Update()
        {
            NBase.NProcess.Updater.Update();
            // Changed file cache tables are written out at most once a second.
            NBase.PlayerPrefs.Update();
        }

        void FixedUpdate()
        {
            NBase.NProcess.Updater.FixedUpdate();
        }

        void LateUpdate()
        {
            NBase.NProcess.Updater.LateUpdate();
        }

        /// <summary>
        /// Puts the in-game log reporter on an object of its own: the Reporter first, since
        /// ReporterGUI takes it from the same object when it wakes.
        /// </summary>
        public void CreateReporter()
        {
            GameObject reporter = new GameObject("Reporter");
            reporter.AddComponent<Reporter>();
            reporter.AddComponent<ReporterGUI>();
        }
    }
}
