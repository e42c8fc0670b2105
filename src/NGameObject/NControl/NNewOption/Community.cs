/*
 * Option page for communication settings, where each Tab pairs a setup flag with a two-state
 * CUITab. RegistTab links a handler to a tab and records it in TabTree under its flag. Open shows
 * the page and sets the five tabs from the user's setup flags, using state 1 for blocked and 0 for
 * allowed.
 */
using System;
using System.Collections.Generic;


using UIBase.NComponent;


using EFlag = Logic.NFeature.NProperty.Setup.EFlag;

using NGameProcess.NField.NHandler.NControl.NNewOption.NCommunity;

using UnityEngine;

namespace NGameObject.NControl.NNewOption
{
    public class Community : MonoBehaviour
    {
        [Serializable]
        public class Tab
        {
            public EFlag.Enum Type;
            public CUITab ButtonSet;
        }

        public Tab Whisper;
        public Tab InviteFriend;
        public Tab InviteGuild;
        public Tab InviteParty;
        public Tab SkillEffect;

        public CUIButton RecordingButton;

        /// <summary>
        /// Filled only through RegistTab; Open does not read it.
        /// </summary>
        private Dictionary<EFlag.Enum, Community.Tab> tabTree = new Dictionary<EFlag.Enum,Community.Tab>();
        public Dictionary<EFlag.Enum, Community.Tab> TabTree { get { return tabTree; } }

        /// <summary>
        /// Open reads the fields Whisper through SkillEffect directly, so a tab's state is set here
        /// even if it was never passed to RegistTab.
        /// </summary>
        public void Open()
        {
            base.gameObject.SetActive(true);

            Logic.NFeature.NProperty.Setup setup = Logic.Static.Entity.User.Setup;

            bool blocked = false;

            blocked = setup.GetValue(EFlag.Enum.BlockWhisper);
            this.Whisper.ButtonSet.Change(blocked ? 1 : 0);
            blocked = setup.GetValue(EFlag.Enum.BlockFriendRequest);
            this.InviteFriend.ButtonSet.Change(blocked ? 1 : 0);
            blocked = setup.GetValue(EFlag.Enum.BlockGuildRequest);
            this.InviteGuild.ButtonSet.Change(blocked ? 1 : 0);
            blocked = setup.GetValue(EFlag.Enum.BlockPartyRequest);
            this.InviteParty.ButtonSet.Change(blocked ? 1 : 0);
            blocked = setup.GetValue(EFlag.Enum.BlockSkillEffect);
            this.SkillEffect.ButtonSet.Change(blocked ? 1 : 0);
        }
        public void Close()
        {
            base.gameObject.SetActive(false);
        }
        /// <summary>
        /// Asserts that the flag is not registered yet, then links the handler and the tab both
        /// ways, stamps the flag on the tab and stores it. A duplicate flag also makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public void RegistTab(EFlag.Enum type, Tab control, NGameProcess.NField.NHandler.NControl.NNewOption.NCommunity.Change handler)
        {
            Swift.Infra.Trace.Assert(!tabTree.ContainsKey(type));

            handler.SetControl(control);
            control.Type = type;
            control.ButtonSet.Link(handler);
            tabTree.Add(type, control);
        }
    }
}
