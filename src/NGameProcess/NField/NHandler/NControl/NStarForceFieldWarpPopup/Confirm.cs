/*
 * Confirms a star force field warp. On release it sends a teleport request with the flyweight
 * index stored on the confirmation popup object, then closes the warp popup and the confirmation
 * popup.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NStarForceFieldWarpPopup
{
    public class Confirm : NBase.NObject.IHandler
    {
        /// <summary>
        /// 생성자
        /// </summary>
        public Confirm()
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.StarForceFieldWarpConfirmPopup control = field.StarForceFieldWarpConfirmPopup.Control;

            // The index is read from Field's confirmation popup object before either close call
            // below runs.
            Logic.NPerform.NGame.NWorld.QA_StarForceFieldTeleport.Send(field.StarForceFieldWarpConfirmPopup.flyweightIndex);

            // 팝업 닫기
            NFunction.StarForceFieldWarpPopup.ClosePopup();
            NFunction.StarForceFieldWarpPopup.CloseConfirmPopup();
        }
    }
}
