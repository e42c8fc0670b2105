/*
 * Drives the OX quiz event's invite, popups and quiz interface from button presses and server
 * events. Each view is loaded through Loader and kept in a Field slot. A non-null slot means the
 * view is loaded or still loading, so each open returns early rather than load twice. The
 * interface can be asked to open while it is still loading: ReserveGameOpen keeps the panel last
 * asked for, waiting room or in-game, and LoadCompleteInterface opens that panel. The
 * server-driven updates go through GetInterface and do nothing while the interface is absent or
 * still loading.
 */
namespace NGameProcess.NField.NFunction.NOxQuiz
{
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using OxQuizBtn = NGameProcess.NField.NHandler.NControl.NPopupControl.OxQuizBtn;

    /// <summary>
    /// The OX quiz event: the invite, the open/exit popups (Field.PopupControl), the entry to the
    /// waiting room and the quiz interface (Field.OxQuizInterface) the server's quiz events draw on.
    /// Every button reports to an OxQuizBtn under its group index.
    /// </summary>
    public static class OxQuizFunc
    {
        //------------------------------------------------------------------------
        // Invite and popups.

        public static void oxQuiz_Invite_open()
        {
            Field field = Static.Instance.Field;
            if (null != field.OxQuizInvite)
                return;

            // The slot holds the object that Load returns before loading ends, so a second call
            // made during the load stops at the null check above.
            field.OxQuizInvite = Loader<NGameObject.NObject.NField.NControl.OxQuizInvite>.Load(LoadCompleteInvite);
        }

        private static void LoadCompleteInvite(NGameObject.NObject.NField.NControl.OxQuizInvite objectControl)
        {
            // The group index tells OxQuizBtn which popup its buttons belong to.
            objectControl.Control.init((int)OxQuizBtn.BtnGroupIndex.Popup_Invite, new OxQuizBtn());
            objectControl.Control.open();
            objectControl.Control.Enable();
        }

        /// <summary>
        /// The invite was accepted: asks whether to go to the waiting room.
        /// </summary>
        public static void OxEventOpen()
        {
            OpenPopup(NGameObject.NControl.NPopupControl.PopupControl.PopupType.Popop_EventOpen, OxQuizBtn.BtnGroupIndex.Popup_Open);
        }

        /// <summary>
        /// The quiz's go-main button: asks whether to leave the quiz.
        /// </summary>
        public static void OxEventExit()
        {
            OpenPopup(NGameObject.NControl.NPopupControl.PopupControl.PopupType.Popop_EventClose, OxQuizBtn.BtnGroupIndex.Popup_Exit);
        }

        private static void OpenPopup(NGameObject.NControl.NPopupControl.PopupControl.PopupType type, OxQuizBtn.BtnGroupIndex group)
        {
            Field field = Static.Instance.Field;
            // While any popup control is in the field, a second open shows nothing and asks
            // nothing.
            if (null != field.PopupControl)
                return;

            field.PopupControl = Loader<NGameObject.NObject.NField.NControl.PopupControl>.Load(delegate (NGameObject.NObject.NField.NControl.PopupControl objectControl)
            {
                // The delegate captures type and group, so the popup opens with the values given
                // to OpenPopup once loading finishes.
                objectControl.Control.Open(type, (int)group, new OxQuizBtn());
                objectControl.Control.Enable();
            });
        }

        /// <summary>
        /// Enters the quiz dungeon's waiting room; during the quiz hot time the entry is a hot-time one.
        /// </summary>
        public static void goWaitingroom()
        {
            NGameObject.NObject.NField.QuizDungeon quizDungeon = Static.Instance.Field.QuizDungeon;
            // Without the quiz dungeon's flyweight, no entry is sent.
            if (null == quizDungeon.DungeonFlyweight)
                return;

            // The third argument is true only while HotTimeStock is set.
            Logic.NPerform.NGame.NThemaDungeon.NQuizDungeon.QA_QuickEnter.Send(quizDungeon.DungeonFlyweight.Index.Value, 0, null != quizDungeon.HotTimeStock, true);
        }

        public static void goExit()
        {
            Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
        }

        //------------------------------------------------------------------------
        // Quiz interface.

        public static void oxQuiz_Interface_Open_WaitingRoom()
        {
            OpenInterface(false);
        }

        public static void oxQuiz_Interface_Open_InGame()
        {
            OpenInterface(true);
        }

        private static void OpenInterface(bool inGame)
        {
            Field field = Static.Instance.Field;
            if (null == field.OxQuizInterface)
            {
                // The reservation is stored on the object that Load returns, and
                // LoadCompleteInterface reads it there.
                field.OxQuizInterface = Loader<NGameObject.NObject.NField.NControl.OxQuizInterface>.Load(LoadCompleteInterface);
                field.OxQuizInterface.ReserveGameOpen = inGame;
                return;
            }

            // Still loading: the load opens the panel last asked for.
            field.OxQuizInterface.ReserveGameOpen = inGame;
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = field.OxQuizInterface.Control;
            // A null Control means the interface is still loading, and the reservation above is
            // all that is needed.
            if (null == control)
                return;
            if (inGame)
                control.openInGame();
            else
                control.openWaiting();
        }

        private static void LoadCompleteInterface(NGameObject.NObject.NField.NControl.OxQuizInterface objectControl)
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = objectControl.Control;
            control.init(new OxQuizBtn());
            control.Enable(false);

            // The waiting room opens without user counts; only the in-game panel is given them.
            if (false == objectControl.ReserveGameOpen)
            {
                control.openWaiting();
                return;
            }

            // The counts that arrived while loading are drawn from the dungeon state.
            Logic.NFeature.NProperty.NThemaDungeon.QuizDungeon quiz = Logic.Static.Entity.User.ThemaDungeon.QuizDungeon;
            control.openInGame();
            control.setUserState(quiz.LastTotalUser, quiz.LastRemainUser);
        }

        // The loaded interface, or null while it is absent or loading.
        private static NGameObject.NControl.NOxQuiz.OxQuizInterface GetInterface()
        {
            Field field = Static.Instance.Field;
            // A null field is treated like an absent interface, so every caller below silently
            // skips its update.
            if (null == field || null == field.OxQuizInterface)
                return null;
            return field.OxQuizInterface.Control;
        }

        public static void oxQuiz_Interface_Close()
        {
            // Closing goes through OxQuizBtn's Interface_Close, the same path a button press
            // takes.
            new OxQuizBtn().Interface_Close();
        }

        public static void oxQuiz_Interface_Close_WaitingRoom()
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.closeWaiting();
        }

        public static void oxQuiz_Interface_QuizStart()
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.playAnim_Start();
        }

        public static void oxQuiz_Interface_QuizFinish()
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.playAnim_Finish();
        }

        public static void oxQuiz_Interface_QuizText(string text)
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.setQuizText(text);
        }

        /// <summary>
        /// The answer of the question: the countdown goes and O or X plays.
        /// </summary>
        public static void oxQuiz_Interface_QuizResult(bool answer)
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null == control)
                return;

            // The countdown is closed before the O or X animation plays, so the two are not shown
            // together.
            control.countdownClose();
            if (answer)
                control.playAnim_O();
            else
                control.playAnim_X();
        }

        public static void oxQuiz_Interface_setUserState(int totalUser, int remainUser)
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.setUserState(totalUser, remainUser);
        }

        public static void oxQuiz_Interface_CountDown(int value)
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null == control)
                return;

            // A new question's countdown clears the last answer's O/X.
            control.playAnim_Close();
            // For example, a new question with a value of 10 first hides the previous O/X and then
            // shows 10.
            control.setCountdown(value);
        }

        public static void oxQuiz_Interface_Open_Reward(Logic.NFeature.EventReward.Reward reward)
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            // Like the other updates, a reward that arrives while the interface is loading is not
            // shown.
            if (null != control)
                control.openReward(reward);
        }

        public static void oxQuiz_Interface_Close_Reward()
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.closeReward();
        }

        public static void oxQuiz_Interface_Open_RewardInfo()
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.openRewardInfo();
        }

        public static void oxQuiz_Interface_Close_RewardInfo()
        {
            NGameObject.NControl.NOxQuiz.OxQuizInterface control = GetInterface();
            if (null != control)
                control.closeRewardInfo();
        }
    }
}
