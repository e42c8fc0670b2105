/*
 * Builds the lobby scene: the constructor creates a lobby camera, parents it under the window's
 * form object, then loads five UI controls through the form and wraps each in its lobby-side
 * counterpart. The lobby exposes those wrappers read-only, while its popup fields are never
 * assigned here and are filled only through their public setters. OnRelease does nothing, so no
 * loaded control is released by this class.
 */
namespace NGameObject.NObject
{
    public class Lobby : NBase.NObject.IScene
    {
        /// <summary>
        /// Set once in the constructor from the loaded CharacterSelect UI and has no setter, like
        /// systemMsg, characterCreate2, lobbyPopup, raceSelect and camera.
        /// </summary>
        private NGameObject.NObject.NLobby.NControl.CharacterSelect characterSelect;
        private NGameObject.NObject.NLobby.NControl.SystemMsg systemMsg;
        private NGameObject.NObject.NLobby.NControl.CharacterCreate2 characterCreate2;
        private NGameObject.NObject.NLobby.NControl.LobbyPopup lobbyPopup;
        /// <summary>
        /// This and the popup fields below it through newAttendentDay are not touched by the
        /// constructor, so each stays null until a caller assigns it through its property setter.
        /// </summary>
        private NGameObject.NObject.NLobby.NControl.AttendentPopup attendentPopup;
        private NGameObject.NObject.NLobby.NControl.AttendentNewPopup attendentNewPopup;
        private NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup attendentMonthPopup;
        private NGameObject.NObject.NLobby.NControl.AttendanceNewSemesterPopup attendanceNewSemesterPopup;
        private NGameObject.NObject.NLobby.NControl.AttendanceComebackUserPopup attendanceComebackUserPopup;
        private NGameObject.NObject.NLobby.NControl.ComebackUserRewardPopup comebackUserRewardPopup;
        private NGameObject.NObject.NLobby.NControl.EventComebackUserPopup eventComebackUserPopup;
        private NGameObject.NObject.NLobby.NControl.EventWelcomeRewardPopup eventWelcomeRewardPopup;
        private NGameObject.NObject.NLobby.NControl.RaceSelect raceSelect;
        private NGameObject.NObject.NLobby.NControl.Blessing blessing;
        private NGameObject.NObject.NLobby.NControl.BurningEventPopup burningEventPopup;
        private NGameObject.NObject.NLobby.NControl.NewAttendentDay newAttendentDay;
        /// <summary>
        /// Created in the constructor and exposed without a setter.
        /// </summary>
        private NGameObject.NObject.NLobby.Camera camera;
        /// <summary>
        /// Field initializers run before the constructor body, so window and its Form already exist
        /// when the constructor parents the camera and loads UI into it.
        /// </summary>
        private NBase.Window window = new NBase.Window();

        public NBase.Window Window { get { return this.window; } }
        public NGameObject.NObject.NLobby.NControl.CharacterSelect CharacterSelect { get { return this.characterSelect; } }
        public NGameObject.NObject.NLobby.NControl.SystemMsg SystemMsg { get { return this.systemMsg; } }
        public NGameObject.NObject.NLobby.NControl.CharacterCreate2 CharacterCreate2 { get { return this.characterCreate2; } }
        public NGameObject.NObject.NLobby.NControl.LobbyPopup LobbyPopup { get { return this.lobbyPopup; } }
        public NGameObject.NObject.NLobby.NControl.AttendentPopup AttendentPopup { get { return this.attendentPopup; } set { this.attendentPopup = value; } }
        public NGameObject.NObject.NLobby.NControl.AttendentNewPopup AttendentNewPopup { get { return this.attendentNewPopup; } set { this.attendentNewPopup = value; } }
        public NGameObject.NObject.NLobby.NControl.AttendentnMonthPopup AttendentMonthPopup { get { return this.attendentMonthPopup; } set { this.attendentMonthPopup = value; } }
        public NGameObject.NObject.NLobby.NControl.AttendanceNewSemesterPopup AttendanceNewSemesterPopup { get { return this.attendanceNewSemesterPopup; } set { this.attendanceNewSemesterPopup = value; } }
        public NGameObject.NObject.NLobby.NControl.AttendanceComebackUserPopup AttendanceComebackUserPopup { get { return this.attendanceComebackUserPopup; } set { this.attendanceComebackUserPopup = value; } }
        /// <summary>
        /// The property is spelled ComebackUserRewardPpup and wraps comebackUserRewardPopup, so
        /// callers must use that name.
        /// </summary>
        public NGameObject.NObject.NLobby.NControl.ComebackUserRewardPopup ComebackUserRewardPpup { get { return this.comebackUserRewardPopup; } set { this.comebackUserRewardPopup = value; } }
        public NGameObject.NObject.NLobby.NControl.EventComebackUserPopup EventComebackUserPopup { get { return this.eventComebackUserPopup; } set { this.eventComebackUserPopup = value; } }
        public NGameObject.NObject.NLobby.NControl.EventWelcomeRewardPopup EventWelcomeRewardPopup { get { return this.eventWelcomeRewardPopup; } set { this.eventWelcomeRewardPopup = value; } }
        public NGameObject.NObject.NLobby.NControl.RaceSelect RaceSelect { get { return this.raceSelect; } set { this.raceSelect = value; } }
        public NGameObject.NObject.NLobby.NControl.Blessing Blessing { get { return this.blessing; } set { this.blessing = value; } }
        public NGameObject.NObject.NLobby.NControl.BurningEventPopup BurningEventPopup { get { return this.burningEventPopup; } set { this.burningEventPopup = value; } }
        public NGameObject.NObject.NLobby.Camera Camera { get { return this.camera; } }
        public NGameObject.NObject.NLobby.NControl.NewAttendentDay NewAttendentDay { get{ return this.newAttendentDay; } set{ this.newAttendentDay = value; } }
        /// <summary>
        /// The camera is built and parented first, then the UI controls are loaded in a fixed
        /// order: character select, system message, character create, lobby popup, race select.
        /// </summary>
        public Lobby()
        {
            this.camera = new NGameObject.NObject.NLobby.Camera();
            // Parenting the camera's transform under the form's game object places it in that
            // object's transform hierarchy.
            this.camera.GameCamera.transform.parent = this.window.Form.GameEntity.GameObject.transform;

            // These first three controls use the LoadUI overload that takes no path, while the
            // lobby popup and race select below pass an explicit asset path.
            NGameObject.NControl.CharacterSelect _characterSelect = this.window.Form.LoadUI<NGameObject.NControl.CharacterSelect>();
            this.characterSelect = new NGameObject.NObject.NLobby.NControl.CharacterSelect(_characterSelect);

            NGameObject.NControl.SystemMsg _systemMsg = this.window.Form.LoadUI<NGameObject.NControl.SystemMsg>();
            this.systemMsg = new NGameObject.NObject.NLobby.NControl.SystemMsg(_systemMsg);

            NGameObject.NControl.CharacterCreate2 _characterCreate2 = this.window.Form.LoadUI<NGameObject.NControl.CharacterCreate2>();
            this.characterCreate2 = new NGameObject.NObject.NLobby.NControl.CharacterCreate2(_characterCreate2);

            // The lobby popup and race select are loaded from explicit V2 asset paths.
            string lobbyPopupPath = "UI/NObject/NLobbyPopup/V2/LobbyPopup";
            NGameObject.NControl.LobbyPopup _lobbyPopup = this.window.Form.LoadUI<NGameObject.NControl.LobbyPopup>(lobbyPopupPath);
            this.lobbyPopup = new NGameObject.NObject.NLobby.NControl.LobbyPopup(_lobbyPopup);

            string raceSelectPopupPath = "UI/NObject/RaceSelect/V2/RaceSelect";
            NGameObject.NControl.RaceSelect _raceSelect = this.window.Form.LoadUI<NGameObject.NControl.RaceSelect>(raceSelectPopupPath);
            this.raceSelect = new NGameObject.NObject.NLobby.NControl.RaceSelect(_raceSelect);
        }

        /// <summary>
        /// Empty, so releasing the scene frees neither the camera nor any loaded control.
        /// </summary>
        public void OnRelease()
        {

        }
    }
}
