/*
 * Shows an entry popup with an NPC from the dummy table drawn inside it. Open records the dummy
 * table flyweight and look direction on the field's popup object and starts the UI load. The load
 * callback wires the confirm, cancel and close buttons, attaches the NPC model, sets its name and
 * enables the popup. Close unloads the popup and clears the field so Open can run again.
 */
namespace NGameProcess.NField.NFunction.NTransactionSet.NGoldLeafShop
{
    using NGameObject.NObject.NField;
    using NGameObject.NControl;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using UnityEngine;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup;
    using NGameProcess.NField.NFunction.NUI;
    using NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop;
    using Swift.Infra;

    public class GoldLeafShopEnterPopup
    {

        //메소 상점, 금잎 상점 팝업 UI 로드
        public static void Open(NGameObject.NObject.NField.Agent agent)
        {
            // Takes the dummy flyweight from the agent's logic properties and the agent's current
            // look direction.
            Open(agent.LogicAgent.Property.Dummy.Flyweight, agent.ActionNew.LookDirection);
        }

        /// <summary>
        /// Returns without doing anything when a popup is already on the field. When the user's
        /// battler is not enabled, it posts the CannotUseAutoMove system message and loads nothing.
        /// </summary>
        public static void Open(Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyFlyweight, bool lookDirection)
        {
            if (null != NGameObject.NObject.Static.Instance.Field.GoldLeafShopEnterPopup)
            {
                return;
            }

            if (false == Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.GoldLeafShopEnterPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldLeafShopEnterPopup>.Load(LoadCompleteEnterPopup);
            
            // Stored after Load returns and read by LoadCompleteEnterPopup, which asserts that the
            // field already holds the loaded object.
            field.GoldLeafShopEnterPopup.DummyFlyweight = dummyFlyweight;
            field.GoldLeafShopEnterPopup.LookDirection = lookDirection;
        }

        public static void Close()
        {
            // With no popup open it returns without unloading. Otherwise the field is cleared
            // after Unload, so the null check in Open lets a new popup load.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.GoldLeafShopEnterPopup)
            {
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldLeafShopEnterPopup>.Unload(field.GoldLeafShopEnterPopup);
            field.GoldLeafShopEnterPopup = null;
        }

        //메소 상점 팝업 UI 로드
        static void LoadCompleteEnterPopup(NGameObject.NObject.NField.NControl.GoldLeafShopEnterPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.GoldLeafShopEnterPopup);

            NGameObject.NControl.GoldLeafShopEnterPopup goldLeafShopEnterPopup = field.GoldLeafShopEnterPopup.Control;

            //버튼에 핸들러 붙이기
            goldLeafShopEnterPopup.ConfirmButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup.Confirm();
            goldLeafShopEnterPopup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup.Cancel();
            goldLeafShopEnterPopup.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.NEnterPopup.Close();

            // The dummy flyweight's pair gives the client-side dummy row, which also holds the
            // language key for the NPC name.
            ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyTableCode = (ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight)field.GoldLeafShopEnterPopup.DummyFlyweight.pair;
            bool lookDirection = field.GoldLeafShopEnterPopup.LookDirection;

            UnityEngine.GameObject parent = field.GoldLeafShopEnterPopup.Control.NPCAttachPoint;
            UnityEngine.GameObject background = field.GoldLeafShopEnterPopup.Control.BackgroundObject;
            // The NPC shown in the popup comes from the same dummy row that supplies its name
            // below, and it faces according to the stored look direction.
            NGameProcess.NField.NFunction.Common.AttachNpcOnUI(dummyTableCode, lookDirection, parent, background);
           
            string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(dummyTableCode.Language);
            goldLeafShopEnterPopup.NPCName.SetText(name);

            // The popup is enabled only after its handlers, NPC and name are set.
            field.GoldLeafShopEnterPopup.Control.Enable(true);
        }
    }
}
