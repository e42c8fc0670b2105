/*
 * Holds the change-leader handler of the guild list edit group and the load-complete callbacks for
 * the guild manage popup, whose work lives in the two LoadComplete overloads. The resource
 * overload passes the loaded asset to the field's LoadCompleteUI and then calls the typed
 * overload. That overload enables the popup and wires a handler onto the buttons of its seven
 * groups. It then hides all groups and shows either the appoint group or the change leader group,
 * depending on whether the GuildReform content version is enabled. Fonts are applied last.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NListEditGroup
{
    public class ChangeLeader : NBase.NObject.IHandler
    {
        public ChangeLeader()
        {
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {

        }

        /// <summary>
        /// Must run with the guild manage popup already stored on field.GuildManagePopup, because
        /// every step below reads the popup through the field and not through the argument.
        /// </summary>
        public void LoadComplete(NGameObject.NObject.NField.NControl.GuildManagePopup objectControl)
        {
            var field = NGameObject.NObject.Static.Instance.Field;

            // Checks that the argument really is the field's popup, since all of the wiring goes
            // through the field.
            Swift.Infra.Trace.Assert(objectControl == field.GuildManagePopup);


            // The popup is enabled before any handler is attached or any group is hidden.
            field.GuildManagePopup.Control.Enable(true);
            // Destroy group: close and ok get their own handlers, and each of the M, A, P, L and E
            // buttons gets a new Check instance.
            field.GuildManagePopup.Control.DestroyGroup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close();
            field.GuildManagePopup.Control.DestroyGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup.Ok();
            field.GuildManagePopup.Control.DestroyGroup.MButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup.Check();
            // Each lettered button passes itself to SetReturnKey; the exit and kick groups below
            // repeat this pattern.
            field.GuildManagePopup.Control.DestroyGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.MButton);
            field.GuildManagePopup.Control.DestroyGroup.AButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.AButton);
            field.GuildManagePopup.Control.DestroyGroup.PButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.PButton);
            field.GuildManagePopup.Control.DestroyGroup.LButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.LButton);
            field.GuildManagePopup.Control.DestroyGroup.EButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NDestroyGroup.Check();
            field.GuildManagePopup.Control.DestroyGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.DestroyGroup.EButton);

            // The destroy fail group has only an ok button, and that button just closes the popup.
            field.GuildManagePopup.Control.DestroyFailGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close();

            // The exit group mirrors the destroy group, with its own Ok and Check handler types.
            field.GuildManagePopup.Control.ExitGroup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close();
            field.GuildManagePopup.Control.ExitGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup.Ok();
            field.GuildManagePopup.Control.ExitGroup.MButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.MButton);
            field.GuildManagePopup.Control.ExitGroup.AButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.AButton);
            field.GuildManagePopup.Control.ExitGroup.PButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.PButton);
            field.GuildManagePopup.Control.ExitGroup.LButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.LButton);
            field.GuildManagePopup.Control.ExitGroup.EButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NExitGroup.Check();
            field.GuildManagePopup.Control.ExitGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.ExitGroup.EButton);

            // The kick group uses the same lettered-button pattern, and its close button also gets
            // the shared Close handler.
            field.GuildManagePopup.Control.KickGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup.Ok();
            field.GuildManagePopup.Control.KickGroup.MButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.MButton);
            field.GuildManagePopup.Control.KickGroup.AButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.AButton);
            field.GuildManagePopup.Control.KickGroup.PButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.PButton);
            field.GuildManagePopup.Control.KickGroup.LButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.LButton);
            field.GuildManagePopup.Control.KickGroup.EButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.EButton);
            field.GuildManagePopup.Control.KickGroup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close();

            // Condition group: close, ok and the level down and up buttons get handlers, while the
            // possible tab is attached through Link instead of a Handler property.
            field.GuildManagePopup.Control.ConditionGroup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close();
            field.GuildManagePopup.Control.ConditionGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup.Ok();
            field.GuildManagePopup.Control.ConditionGroup.LevelDownButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup.LevelDown();
            field.GuildManagePopup.Control.ConditionGroup.LevelUpButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup.LevelUp();
            field.GuildManagePopup.Control.ConditionGroup.PossibleTab.Link(new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NConditionGroup.SelectPossible());

            // In the change leader group, ok goes to the ChangeLeaderGroup handler and cancel
            // simply closes the popup.
            field.GuildManagePopup.Control.ChangeLeaderGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NChangeLeaderGroup.ChangeLeader();
            field.GuildManagePopup.Control.ChangeLeaderGroup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close();

            // Appoint group: like the condition tab, its type selector takes its handler through
            // Link.
            field.GuildManagePopup.Control.AppointGuroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NAppointGroup.Ok();
            field.GuildManagePopup.Control.AppointGuroup.SelectAppointType.Link(new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NAppointGroup.SelectAppointType());
            field.GuildManagePopup.Control.AppointGuroup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildManagePopup.Close();

            // Reads the same popup control again through the singleton.
            var objectControl1 = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control;
            // All seven groups are hidden first, so only the one group shown below stays visible.
            objectControl1.KickGroup.gameObject.SetActive(false);
            objectControl1.DestroyGroup.gameObject.SetActive(false);
            objectControl1.DestroyFailGroup.gameObject.SetActive(false);
            objectControl1.ConditionGroup.gameObject.SetActive(false);
            objectControl1.ChangeLeaderGroup.gameObject.SetActive(false);
            objectControl1.ExitGroup.gameObject.SetActive(false);
            objectControl1.AppointGuroup.gameObject.SetActive(false);


            // The GuildReform content flag chooses between the appoint group and the change leader
            // group.
            var isGuildReformEnable = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
            if (isGuildReformEnable)
            {
                objectControl1.AppointGuroup.gameObject.SetActive(true);
                // The appoint group's close button is pushed onto the back-button stack only in
                // this branch.
                NGameObject.NControl.StackBackButton.Push( field.GuildManagePopup.Control.AppointGuroup.CloseButton);
            }
            else
            {
                objectControl1.ChangeLeaderGroup.gameObject.SetActive(true);
                // The leader name and character number come from the guild member item stored on
                // the popup, and NewLeaderCharNo keeps that number on the group.
                objectControl1.ChangeLeaderGroup.LeaderName.SetText( field.GuildManagePopup.item.Guilder.viewData.charName );
                objectControl1.ChangeLeaderGroup.NewLeaderCharNo = field.GuildManagePopup.item.Guilder.charNo;
            }

            // Runs in both branches, so with GuildReform enabled this cancel button is pushed
            // after the appoint group's close button.
            NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.ChangeLeaderGroup.CancelButton);
        }

        /// <summary>
        /// Resource load callback that takes a UnityEngine.Object and its load context.
        /// </summary>
        public void LoadComplete(Object obj , NGameObject.NResource.IContext context)
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            // LoadCompleteUI handles the loaded asset first; the typed overload then receives
            // field.GuildManagePopup, so its assert compares the field with itself.
            field.LoadCompleteUI(obj , context);

            LoadComplete(field.GuildManagePopup);
            // Fonts are set on the popup control after every handler is wired and one group is
            // shown.
            Common.SetFont(field.GuildManagePopup.Control);
        }
    }
}
