/*
 * Guild seal screen holding its slot and link-line lists, a list of Sealer entries, and a close
 * button registered for back.
 */
#region

using System.Collections.Generic;
using NGameObject.NControl.NGuildSeal;
using UIBase.NComponent;

#endregion

namespace NGameObject.NControl
{
    public class GuildSeal : IControl
    {
        public CUIButton BtnClose;

        public List<Slot> Slots;
        public List<LinkLine> Lines;
        public List<Logic.NFeature.Guild.Sealer> userList;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
