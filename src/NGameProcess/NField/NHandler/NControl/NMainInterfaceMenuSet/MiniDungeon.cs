/*
 * Requests the mini dungeon on button release, but only when the user's battler is enabled.
 */
using ClientLogic.Table.NFlyweight.NMessage;
using NBase.NObject;
using NGameProcess.NField.NFunction.NUI;
using Logic.NPerform.NGame.NMiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class MiniDungeon : IHandler
    {
        public MiniDungeon()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            // 상태이상 체크
            if(!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                // Shows the same "CannotUseAutoMove" notice that Option and Shop use for this
                // guard, and sends no request.
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }
            QA_Open.Send();
        }
    }
}
