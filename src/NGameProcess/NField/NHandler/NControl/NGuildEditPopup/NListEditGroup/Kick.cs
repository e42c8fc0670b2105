/*
 * Sets up the kick confirmation page of the guild manage popup. OnUp does nothing, so these
 * LoadComplete methods only take effect when a loader calls them back for the popup. The popup's
 * item must already point at the target guild member. LoadComplete wires the kick group's buttons
 * and hides every group. It then shows the cleared kick group with the member's name and copies
 * the member's character number into KickCharNo.
 */
using System;

using NBase.NObject;
using Swift.Infra;
using UnityEngine;

using NGameObject.NResource;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NHandler.NControl.NGuildManagePopup;

using Logic.NFeature;
using Logic.NTable;
using Logic.NTable.NFlyweight;
using Logic.NPerform;
using Logic.NPerform.NGame.NGuild;

using Action = System.Action;
using UIBase.NComponent;
using NKickGroup = NGameProcess.NField.NHandler.NControl.NGuildManagePopup.NKickGroup;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NListEditGroup
{
    public class Kick : IHandler
    {
        public Kick()
        {
        }

        #region Definition of IHandler
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        /// <summary>
        /// Releasing the button this handler is attached to has no effect of its own.
        /// </summary>
        public void OnUp()
        {
        }

        public void LoadComplete(GuildManagePopup objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            // The rest of the method works through field.GuildManagePopup, so it must be the
            // object that finished loading.
            Trace.Assert(objectControl == field.GuildManagePopup);
            field.GuildManagePopup.Control.Enable(true);

            // Only the kick group is wired; the five lettered buttons each get their own Check and
            // their own return key.
            field.GuildManagePopup.Control.KickGroup.OkButton.Handler = new NKickGroup.Ok();
            field.GuildManagePopup.Control.KickGroup.MButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.MButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.MButton);
            field.GuildManagePopup.Control.KickGroup.AButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.AButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.AButton);
            field.GuildManagePopup.Control.KickGroup.PButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.PButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.PButton);
            field.GuildManagePopup.Control.KickGroup.LButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.LButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.LButton);
            field.GuildManagePopup.Control.KickGroup.EButton.Handler = new NKickGroup.Check();
            field.GuildManagePopup.Control.KickGroup.EButton.SetReturnKey(field.GuildManagePopup.Control.KickGroup.EButton);
            field.GuildManagePopup.Control.KickGroup.CloseButton.Handler = new Close();
            // OkDisableButton closes the popup, like CloseButton, and is the button pushed for the
            // back action below.
            field.GuildManagePopup.Control.KickGroup.OkDisableButton.Handler = new Close();


            // All groups are switched off first so that only the kick group is visible afterwards.
            NGameObject.NControl.GuildManagePopup control = NGameObject.NObject.Static.Instance.Field.GuildManagePopup.Control;
            control.KickGroup.gameObject.SetActive(false);
            control.DestroyGroup.gameObject.SetActive(false);
            control.DestroyFailGroup.gameObject.SetActive(false);
            control.ConditionGroup.gameObject.SetActive(false);
            control.ChangeLeaderGroup.gameObject.SetActive(false);
            control.ExitGroup.gameObject.SetActive(false);
            control.AppointGuroup.gameObject.SetActive(false);
           
            control.KickGroup.gameObject.SetActive(true);
            // Clear runs before the name and character number are written, so they are not wiped
            // by it.
            control.KickGroup.Clear();
			// Reads field.GuildManagePopup.item.Guilder, so item and its Guilder must be set on
			// the popup before this runs.
			control.KickGroup.GuilderName.SetText(field.GuildManagePopup.item.Guilder.viewData.charName, false);
            // Stores the target's character number on the kick group itself.
            control.KickGroup.KickCharNo = field.GuildManagePopup.item.Guilder.charNo;
			NGameObject.NControl.StackBackButton.Push(field.GuildManagePopup.Control.KickGroup.OkDisableButton);
            
        }

        /// <summary>
        /// Generic UI load, then the typed setup, then fonts applied to the filled-in control.
        /// </summary>
        public void LoadComplete(UnityEngine.Object obj, IContext context)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.GuildManagePopup);
            Common.SetFont(field.GuildManagePopup.Control);
        }
        #endregion
    }

}
