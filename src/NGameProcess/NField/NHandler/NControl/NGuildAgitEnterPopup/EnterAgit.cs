/*
 * Releasing the enter button asks the server to enter the guild agit whose index comes from the
 * popup's DummyFlyweight NPC data, unless an agit is already open.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildAgitEnterPopup
{
    public class EnterAgit : NBase.NObject.IHandler
    {
        public EnterAgit()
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
            // With the agit already open, no request is sent.
            if (NGameObject.NObject.Static.Instance.Field.GuildAgit.IsOpen)
            {
                return;
            }

            var objectControl = NGameObject.NObject.Static.Instance.Field.GuildAgitEnterPopup.Control;
            // Needs the enter popup loaded with DummyFlyweight set, since Close resets it to null.
            var guildAgitFlyweight = objectControl.DummyFlyweight.Npc.GuildAgit;
            Logic.NPerform.NGame.NGuild.QA_EnterAgit.Send(guildAgitFlyweight.Index.Value);
        }
    }
}
