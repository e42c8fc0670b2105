/*
 * Drives the Mulung Dojo UI on the client through static methods that load and unload each UI
 * object with Loader and keep it in its own slot on the current field. Every open checks its slot
 * first and every close clears it, so opening a piece that is already held loads nothing new.
 * Values such as the round floor and clear results are set on the object Load returns, and its
 * LoadComplete callback reads them back. Requests go out through QA_Start and QA_ReturnPosition,
 * while the ticket count and cool times are read from the user entity.
 */
namespace NGameProcess.NField.NFunction.NThemaDungeon.NMulungDojo
{
    using Flyweight = Logic.NTable.NFlyweight.NThemaDungeon.ThemaDungeon.Flyweight;
    using NObject = NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo;
    using NHandler = NGameProcess.NField.NHandler.NControl.NThemaDungeon.NMulungDojo;

    /// <summary>
    /// Mulung Dojo: the lobby that starts a run for a ticket, the panel and timer during the run,
    /// the floor effects, and the result and exit popups. Each popup is held by the field.
    /// </summary>
    public static class MulungDojo
    {
        /// <summary>
        /// Opens the lobby for the dojo entry; the mode is the one whose level range holds the
        /// player's level (0 when none does).
        /// </summary>
        public static void Open(Flyweight flyweight)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // When a lobby is already held, Open is ignored and the mode is not picked again.
            if (null != field.MulungDojo)
                return;

            var lobby = NResource.NUI.Loader<NObject.MulungDojo>.Load(LoadComplete);
            // The slot is filled before the mode loop, so a second Open made during loading
            // returns early.
            field.MulungDojo = lobby;
            lobby.Flyweight = flyweight;
            // The player's level index is matched against each mode's inclusive range. With ranges
            // 1 to 30 and 31 to 60, level 30 picks the first mode and level 31 the second. The
            // loop stops at the first match in the tree's enumeration order.
            int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            foreach (var mode in flyweight.MulungDojo.Flyweight.ModeTree)
            {
                if (mode.Value.MinLevel.Value <= level && level <= mode.Value.MaxLevel.Value)
                {
                    // ModeIndex is left unchanged when no range holds the level.
                    lobby.ModeIndex = mode.Key;
                    break;
                }
            }
        }

        /// <summary>
        /// Wires the lobby buttons to their handlers and shows the current ticket count before
        /// enabling the control.
        /// </summary>
        private static void LoadComplete(NObject.MulungDojo objectControl)
        {
            var control = objectControl.Control;
            control.CloseButton.Handler = new NHandler.NMulungDojo.Close();
            control.StartButton.Handler = new NHandler.NMulungDojo.Start();
            control.ShowRankingButton.Handler = new NHandler.NMulungDojo.StartWeeklyRanking();
            control.ShowRewardButton.Handler = new NHandler.NMulungDojo.StartWeeklyRewardInfo();
            // The count is read at load time, and nothing in this class refreshes it afterwards.
            control.TicketCount.SetText(TicketCount());
            control.Enable(true);
        }

        public static void Close()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MulungDojo)
                return;

            // Unloading and clearing the slot go together; clearing the slot is what lets Open
            // load a new lobby.
            NResource.NUI.Loader<NObject.MulungDojo>.Unload(field.MulungDojo);
            field.MulungDojo = null;
        }

        /// <summary>
        /// A run costs a dojo ticket: without one the ticket lack popup opens, otherwise the start
        /// is asked for and the lobby closes.
        /// </summary>
        public static void Start()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MulungDojo)
                return;

            // Zero tickets and a missing ticket entry both count as none, because TicketCount
            // returns 0 for either.
            if (0 >= TicketCount())
            {
                // The lack popup opens only once; a repeated Start while it is up does nothing
                // more.
                if (null == field.MulungDojoTicketLackPopup)
                    field.MulungDojoTicketLackPopup = NResource.NUI.Loader<NObject.MulungDojoTicketLackPopup>.Load(LoadCompleteTicketLack);
                return;
            }

            // The start request carries the dungeon entry index from the lobby's flyweight, so it
            // has to be sent before Close clears field.MulungDojo.
            Logic.NPerform.NGame.NThemaDungeon.NMulungDojo.QA_Start.Send(field.MulungDojo.Flyweight.Index.Value);
            Close();
        }

        private static void LoadCompleteTicketLack(NObject.MulungDojoTicketLackPopup objectControl)
        {
            var control = objectControl.Control;
            control.BtnCancel.Handler = new NHandler.MulungDojoTicketLackPopup.Cancel();
            control.BtnConfirm.Handler = new NHandler.MulungDojoTicketLackPopup.Confirm();
            control.Enable(true);
        }

        public static void CloseTicketLackPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MulungDojoTicketLackPopup)
                return;

            NResource.NUI.Loader<NObject.MulungDojoTicketLackPopup>.Unload(field.MulungDojoTicketLackPopup);
            field.MulungDojoTicketLackPopup = null;
        }

        /// <summary>
        /// Tickets are bought with crystals, so the crystal charge popup takes over from the lack popup.
        /// </summary>
        public static void ShowCristalPopup()
        {
            // The lack popup is closed first, so the two popups never stay up together from this
            // path.
            CloseTicketLackPopup();
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
        }

        /// <summary>
        /// The panel of the run; its potion cool time is the one last sent by the server.
        /// </summary>
        public static void OpenPanel()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.MulungDojoPanel)
                return;

            // The slot is set to the loading panel at once, so StartCoolTime already sees it while
            // the panel loads.
            field.MulungDojoPanel = NResource.NUI.Loader<NObject.MulungDojoPanel>.Load(LoadCompletePanel);
        }

        private static void LoadCompletePanel(NObject.MulungDojoPanel objectControl)
        {
            var control = objectControl.Control;
            var mulungDojo = Logic.Static.Entity.User.ThemaDungeon.MulungDojo;
            control.ExitButton.Handler = new NHandler.NMulungDojoPanel.Exit();
            // The panel starts from the cool time last stored on the user entity, so a cool time
            // that arrived before the panel loaded still shows.
            control.startTime = mulungDojo.CoolTimeStartTime;
            control.endTime = mulungDojo.CoolTimeEndTime;
            control.Enable(false);
        }

        public static void StartCoolTime(System.DateTime startTime, System.DateTime endTime)
        {
            // The times are stored on the user entity first, so a panel loaded later picks them up
            // in LoadCompletePanel.
            var mulungDojo = Logic.Static.Entity.User.ThemaDungeon.MulungDojo;
            mulungDojo.CoolTimeStartTime = startTime;
            mulungDojo.CoolTimeEndTime = endTime;

            var field = NGameObject.NObject.Static.Instance.Field;
            // With no panel, or a panel whose Control is still null, only the stored times change.
            if (null == field.MulungDojoPanel || null == field.MulungDojoPanel.Control)
                return;

            field.MulungDojoPanel.Control.startTime = startTime;
            field.MulungDojoPanel.Control.endTime = endTime;
        }

        public static void OpenTimer(System.DateTime endTime)
        {
            Logic.Static.Entity.User.ThemaDungeon.MulungDojo.EndTime = endTime;
            // The timer lives on the main interface rather than in a slot of its own, so Release
            // closes it through an IsOpen check and TimeOver closes it directly.
            NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MulungDojoTimer.Open(endTime);
        }

        /// <summary>
        /// A new round shows its effect and the round title of the floor.
        /// </summary>
        public static void ShowRoundEffect(byte index, int stageIndex)
        {
            // The round effect plays on every call, even when a round title is already up.
            ShowEffect(index);

            var field = NGameObject.NObject.Static.Instance.Field;
            // Only the title is skipped when one is already showing, and its floor is not updated.
            if (null != field.RoundTitle)
                return;

            field.RoundTitle = NResource.NUI.Loader<NObject.RoundTitle>.Load(LoadCompleteRoundTitle);
            // The floor is set on the object after Load returns, and LoadCompleteRoundTitle reads
            // it from there.
            field.RoundTitle.Floor = stageIndex;
        }

        private static void LoadCompleteRoundTitle(NObject.RoundTitle objectControl)
        {
            objectControl.Control.Enable(false);
            objectControl.Control.Show(objectControl.Floor);
        }

        public static void ShowEffect(byte index)
        {
            NEliteDungeon.EliteEffect.PlayAnim(index);
        }

        /// <summary>
        /// The effect of the floor left behind stops when the floor changes.
        /// </summary>
        public static void ChangeEffectFloor()
        {
            NEliteDungeon.EliteEffect.Close();
        }

        public static void OpenResultPopup(int clearSeconds, int clearFloor, int rankingOrder)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.MulungDojoResultPopup)
                return;

            var popup = NResource.NUI.Loader<NObject.MulungDojoResultPopup>.Load(LoadCompleteResult);
            field.MulungDojoResultPopup = popup;
            // The results are stored on the popup object for LoadCompleteResult to read.
            popup.clearSeconds = clearSeconds;
            popup.clearFloor = clearFloor;
            popup.rankingOrder = rankingOrder;
        }

        /// <summary>
        /// The texts are filled hidden and shown one by one by the control; 125 seconds read
        /// "02:05".
        /// </summary>
        private static void LoadCompleteResult(NObject.MulungDojoResultPopup objectControl)
        {
            var control = objectControl.Control;
            control.ConfirmButton.Handler = new NHandler.NMulungDojoResultPopup.Confirm();
            // Minutes are the whole seconds divided by 60 and seconds are the remainder, each
            // padded to two digits. Minutes are not capped, so 3725 seconds reads 62:05.
            control.ClearTime.SetText(string.Format("{0:D2}:{1:D2}", objectControl.clearSeconds / 60, objectControl.clearSeconds % 60));
            control.ClearFloor.SetText(objectControl.clearFloor);
            control.MyRank.SetText(objectControl.rankingOrder);
            control.ClearTime.gameObject.SetActive(false);
            control.ClearFloor.gameObject.SetActive(false);
            control.MyRank.gameObject.SetActive(false);
            // The stamps and the confirm button start inactive as well, so the popup offers no
            // confirm until the control activates the button.
            control.ClearStamp.SetActive(false);
            control.AllStamp.gameObject.SetActive(false);
            control.ConfirmButton.gameObject.SetActive(false);
            control.Enable(true);
            control.Show();
        }

        /// <summary>
        /// A run that ran out of time ends with the same result as a cleared one.
        /// </summary>
        public static void TimeOver(int clearSeconds, int clearFloor, int rankingOrder)
        {
            // The timer is closed first and then the same popup as for a clear opens; if a result
            // popup is already up, only the timer closes.
            NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MulungDojoTimer.Close();
            OpenResultPopup(clearSeconds, clearFloor, rankingOrder);
        }

        /// <summary>
        /// Confirming the result leaves the dojo.
        /// </summary>
        public static void CloseResultPopup(bool confirm)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MulungDojoResultPopup)
                return;

            // Every close unloads the popup, but only a confirmed close sends the return to
            // position request.
            NResource.NUI.Loader<NObject.MulungDojoResultPopup>.Unload(field.MulungDojoResultPopup);
            field.MulungDojoResultPopup = null;
            if (confirm)
                Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
        }

        public static void OpenExitPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.MulungDojoExitPopup)
                return;

            field.MulungDojoExitPopup = NResource.NUI.Loader<NObject.MulungDojoExitPopup>.Load(LoadCompleteExit);
        }

        private static void LoadCompleteExit(NObject.MulungDojoExitPopup objectControl)
        {
            var control = objectControl.Control;
            control.BtnCancel.Handler = new NHandler.NMulungDojoExitPopup.Cancel();
            control.BtnConfirm.Handler = new NHandler.NMulungDojoExitPopup.Confirm();
            control.Enable(true);
        }

        public static void CloseExitPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.MulungDojoExitPopup)
                return;

            NResource.NUI.Loader<NObject.MulungDojoExitPopup>.Unload(field.MulungDojoExitPopup);
            field.MulungDojoExitPopup = null;
        }

        public static void ConfirmExitPopup()
        {
            CloseExitPopup();
            Logic.NPerform.NGame.NThemaDungeon.QA_ReturnPosition.Send();
        }

        /// <summary>
        /// Leaving the dojo takes down its panel, timer and popups.
        /// </summary>
        public static void Release()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // Each piece is checked on its own, so Release can run with any mix of UI open, or
            // with none.
            if (null != field.MulungDojoPanel)
            {
                NResource.NUI.Loader<NObject.MulungDojoPanel>.Unload(field.MulungDojoPanel);
                field.MulungDojoPanel = null;
            }
            if (null != field.RoundTitle)
            {
                NResource.NUI.Loader<NObject.RoundTitle>.Unload(field.RoundTitle);
                field.RoundTitle = null;
            }
            // Passing false keeps CloseResultPopup from sending a return request while the player
            // is leaving.
            CloseResultPopup(false);
            CloseExitPopup();
            // The timer is closed only if it is open, unlike TimeOver, which closes it without
            // checking.
            if (field.MainInterface.Control.MulungDojoTimer.IsOpen())
                field.MainInterface.Control.MulungDojoTimer.Close();
        }

        /// <summary>
        /// Returns the count of the MulungDojo ticket type in the user's ticket tree, or 0 when the
        /// user holds no entry of that type.
        /// </summary>
        private static int TicketCount()
        {
            Logic.NFeature.NProperty.Ticket.TicketData ticket;
            if (Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue((int)Logic.NFeature.NProperty.Ticket.Type.MulungDojo, out ticket))
                return ticket.count;
            return 0;
        }
    }
}
