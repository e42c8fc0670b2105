/*
 * Closes the quick equip display on release. The press is ignored while the display's effect is
 * still playing, so closing needs another press after the effect ends.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class QuickEquipClose : NBase.NObject.IHandler
    {
        public QuickEquipClose() { }
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            var rField = NGameObject.NObject.Static.Instance.Field;
            var rDisplay = rField.MainInterface.Control.QuickEquip;
            bool isProgressing = rDisplay.Effect.IsProgressing;
            if (true == isProgressing)
                // 연출중엔 리턴
                return;

            NGameProcess.NField.NFunction.NUI.MainInterface.CloseQuickEquip();
        }
    }
}
