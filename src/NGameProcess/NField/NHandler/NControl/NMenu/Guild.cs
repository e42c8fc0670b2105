/*
 * Opens the guild menu from a menu button after three checks in OnUp. If a GuildMenu already
 * exists, the tap just closes the menu; a disabled battler shows CannotUseAutoMove; and guild info
 * that has not finished loading shows GuildMenu_NotLoadingGuildInfo. Otherwise the loader result
 * is stored in field.GuildMenu. When loading completes, the field handles the raw object first.
 * The static LoadCompleteUI then clears and wires both groups, choosing which button sets to wire
 * from content version flags, and fonts are applied last.
 */
using NBase.NObject;
using NGameObject.NResource;
using NGameObject.NObject.NField.NControl;
using Object = UnityEngine.Object;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class Guild : IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // Checked first, so an open or requested guild menu closes the menu without showing
            // either message below.
            if (field.GuildMenu != null)
            {
                NFunction.NUI.Menu.Disable();
                return;
            }
            // Each rejection closes the menu before notifying, so the menu does not stay open
            // behind the message.
            if (Logic.Static.Entity.User.Property.Battler.IsEnable == false)
            {
                NFunction.NUI.Menu.Disable();
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            if (Logic.Static.Entity.User.Property.Guilder.LoadComplete == false)
            {
                NFunction.NUI.Menu.Disable();
                NFunction.NUI.SystemMessage.Notify("GuildMenu_NotLoadingGuildInfo");
                return;
            }
            // Unlike the friend list, no resource name is passed here; the loader receives only
            // the type and the callback.
            field.GuildMenu = NFunction.NResource.NUI.Loader<GuildMenu>.Load(LoadCompleteUI);
        }

        /// <summary>
        /// Enables the control and clears both the search and info groups before any wiring, so
        /// both start empty when InitializeGuildMenu runs at the end.
        /// </summary>
        private static void LoadCompleteUI(GuildMenu objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NFunction.NUI.Menu.Disable();
            Swift.Infra.Trace.Assert(objectControl == field.GuildMenu);
            NGameObject.NControl.GuildMenu control = NGameObject.NObject.Static.Instance.Field.GuildMenu.Control;
            control.Enable();
            control.SearchGroup.Clear();
            control.InfoGroup.Clear();
            field.GuildMenu.Control.CloseButton.Handler = new NGuildMenu.Close();
            field.GuildMenu.Control.InfoGroup.SearchButton.Handler = new NGuildMenu.NInfoGroup.ChangeToSearch();
            field.GuildMenu.Control.InfoGroup.EditListButton.Handler = new NGuildMenu.NInfoGroup.EditList();
            field.GuildMenu.Control.InfoGroup.EditMarkButton.Handler = new NGuildMenu.NInfoGroup.EditMark();
            field.GuildMenu.Control.InfoGroup.OfflineButton.Handler = new NGuildMenu.NInfoGroup.ReadOffline();
            field.GuildMenu.Control.InfoGroup.OnlineButton.Handler = new NGuildMenu.NInfoGroup.ShowOnline();
            field.GuildMenu.Control.InfoGroup.Tab.Link(new NGuildMenu.NInfoGroup.ChangeTab());
            field.GuildMenu.Control.SearchGroup.ReturnButton.Handler = new NGuildMenu.NSearchGroup.ChangeToInfo();
            field.GuildMenu.Control.SearchGroup.CreateButton.Handler = new NGuildMenu.NSearchGroup.Create();
            field.GuildMenu.Control.SearchGroup.SearchButton.Handler = new NGuildMenu.NSearchGroup.Search();
            field.GuildMenu.Control.InfoGroup.Notice_WriteButton.Handler = new NGuildMenu.NInfoGroup.WriteNotice();
            // The GuildReform flag selects which of two info-group button sets receives handlers.
            // The Reform_ set also wires attendance, stronghold and banquet buttons, while the
            // other set wires only the four edit buttons.
            var isEnableReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isEnableReform)
            {
                field.GuildMenu.Control.InfoGroup.ReformEditDescButton.Handler = new NGuildMenu.NInfoGroup.EditDescription();
                field.GuildMenu.Control.InfoGroup.Reform_ConditionButton.Handler = new NGuildEditPopup.NListEditGroup.EditCondition();
                field.GuildMenu.Control.InfoGroup.Reform_DestroyButton.Handler = new NGuildEditPopup.NListEditGroup.EditDestroy();
                field.GuildMenu.Control.InfoGroup.Reform_ExitButton.Handler = new NGuildEditPopup.NListEditGroup.EditExit();
                field.GuildMenu.Control.InfoGroup.Reform_AttdanceButton.Handler = new NGuildMenu.NInfoGroup.Attendance();
                field.GuildMenu.Control.InfoGroup.Reform_StrongHoldButton.Handler = new NGuildMenu.NInfoGroup.MoveAgit();
                field.GuildMenu.Control.InfoGroup.Reform_PartyButton.Handler = new NGuildMenu.NInfoGroup.StartBanquet();
            }
            else
            {
                field.GuildMenu.Control.InfoGroup.EditDescButton.Handler = new NGuildMenu.NInfoGroup.EditDescription();
                field.GuildMenu.Control.InfoGroup.ConditionButton.Handler = new NGuildEditPopup.NListEditGroup.EditCondition();
                field.GuildMenu.Control.InfoGroup.DestroyButton.Handler = new NGuildEditPopup.NListEditGroup.EditDestroy();
                field.GuildMenu.Control.InfoGroup.ExitButton.Handler = new NGuildEditPopup.NListEditGroup.EditExit();
            }

            // GuildSearchReform likewise chooses whether the Reform_ sort tab or the older sort
            // tab gets the SelectSort link.
            var isEnableSearchReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildSearchReform);
            if (isEnableSearchReform)
            {
                field.GuildMenu.Control.SearchGroup.Reform_SortTab.Link(new NGuildMenu.NSearchGroup.SelectSort());
            }
            else
            {
                field.GuildMenu.Control.SearchGroup.SortTab.Link(new NGuildMenu.NSearchGroup.SelectSort());
            }
            // Runs only after every handler and link above is in place.
            NFunction.Guild.InitializeGuildMenu();
        }

        /// <summary>
        /// field.LoadCompleteUI must run before the static overload, which asserts against
        /// field.GuildMenu; fonts are set after InitializeGuildMenu has run.
        /// </summary>
        public void LoadCompleteUI(Object obj, IContext context)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadCompleteUI(field.GuildMenu);
            Common.SetFont(field.GuildMenu.Control);
        }
    }
}
