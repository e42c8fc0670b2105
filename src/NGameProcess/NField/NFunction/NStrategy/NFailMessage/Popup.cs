/*
 * Shows a failure in a static popup that is loaded as a UI resource. Message starts the load,
 * keeps the returned popup in field.StaticPopup, and stores the text and fail type on it. The load
 * callback reads them back from that same object. The callback hands the raw object to the field,
 * opens the popup with the text and the fail type's icon, echoes the text to chat, gives the
 * confirm button a Confirm handler, and then applies the font.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NFailMessage
{
    using Swift.Infra;
    using Swift.Infra.NFlyweight;
    using UnityEngine;
    using GameObject   = NGameObject;
    using Resource     = NGameProcess.NField.NFunction.NResource;
    using Table        = ClientLogic.Table.NFlyweight;
    
    internal class Popup : IStrategy
    {
        #region Constructor
        public Popup()
        { 
        }
        #endregion

        #region Property
        public string Type
        {
            get
            { 
                return "Popup";
            }
        }
        #endregion

        #region NGameProcess.NField.NFunction.NStrategy.NFailMessage.IStrategy Member
        public void Message(string msg, Table.NMessage.FailType.Flyweight failType)
        {
            GameObject.NObject.Field field = GameObject.NObject.Static.Instance.Field;
            field.StaticPopup = Resource.NUI.Loader<NGameObject.NObject.NField.NControl.StaticPopup>.Load(LoadComplete);
            
            #region 메세지 팝업을 구성한다.
            // The callback reads msg and failType from field.StaticPopup, so they must be stored
            // on the object Load returned.
            field.StaticPopup.msg = msg;
            field.StaticPopup.failType = failType;
            #endregion
        }
        #endregion

        #region Private Method
        private void LoadComplete(GameObject.NObject.NField.NControl.StaticPopup objectControl)
        {
            GameObject.NObject.Field field = GameObject.NObject.Static.Instance.Field;

            // The loaded control must still be the popup held by the field.
            Trace.Assert(objectControl == field.StaticPopup);

            NGameProcess.NField.NFunction.NChat.Chat.AddSystem(field.StaticPopup.msg);

            #region 아이템 구매 후 캐릭터 생성 또는 결제 창이 자동으로 출력되는 현상 수정을 위해 추가
            GameObject.NControl.StaticPopup staticPopup = GameObject.NObject.Static.Instance.Field.StaticPopup.Control;
            field.StaticPopup.Control.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NStaticPopup.Confirm();
            #endregion

            staticPopup.Open();
            
            // The icon path comes from the fail type's PopupIcon value.
            string msgIconPath = field.StaticPopup.failType.PopupIcon.Value;
            staticPopup.SetContents(field.StaticPopup.msg, msgIconPath);
        }

        /// <summary>
        /// Receives the raw loaded object and its resource context. LoadCompleteUI runs first so
        /// the field can register the UI object before the popup is filled. SetFont runs last, on
        /// the popup's control.
        /// </summary>
        private void LoadComplete(UnityEngine.Object obj, GameObject.NResource.IContext context)
        {
            GameObject.NObject.Field field = GameObject.NObject.Static.Instance.Field;
            field.LoadCompleteUI(obj, context);
            LoadComplete(field.StaticPopup);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(field.StaticPopup.Control);
        }
        #endregion
    }
}
