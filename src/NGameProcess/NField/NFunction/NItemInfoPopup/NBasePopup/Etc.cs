/*
 * Fills the basic panel of the item info popup for an item shown from item table data alone. Both
 * public entry points activate the panel and pass one logic-side flyweight to the private Setting.
 * Setting resolves the paired client-side flyweight and writes the name, icon, description and
 * bind text. The single view reads the focused item's flyweight, while the multiple view reads the
 * multiple-view flyweight, then also sets a close-button handler and moves the panel.
 */
namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
        using Swift.Infra.NFlyweight;
        using Logic.NTable.NDynamic;
        using NGameObject.NControl.NItemInfoPopup;
        using NGameObject.NControl.NItemInfoPopupNew.NCommon;
        using NGameProcess.NField.NFunction.NUI.NItemInfoPopup;
        using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
        using NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NPackageItemsListItem;

        public static class Etc
        {
                private static void Setting(BaseEtc baseEtc, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
                {
                        // Display data comes from the paired client-side flyweight, but the
                        // strategy and bind helpers below still receive the logic-side one.
                        BinaryFlyweight itemFlyweight = flyweight.pair as BinaryFlyweight;
                        string itemName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);

                        NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy itemStrategy = itemFlyweight.Type as NGameProcess.NField.NFunction.NStrategy.NItem.IStrategy;
                        // The description text comes from the strategy object stored as the item's
                        // Type, not from the language table.
                        string itemDescription = itemStrategy.GetConsumableDescription(flyweight);
                        baseEtc.ItemDescription.SetText(itemDescription);

                        // The description code is looked up only to decide visibility. When the
                        // language table has no entry for it, the description object is hidden
                        // after its text was already set.
                        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight descriptionFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(itemFlyweight.Description);
                        if (descriptionFlyweight == null)
                        {
                                baseEtc.ItemDescription.gameObject.SetActive(false);
                        }

                        ///아이콘 설정
                        baseEtc.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);

                        ///아이템 이름 설정
                        baseEtc.ItemName.SetText(itemName);

                        string bindText = null;

                        // No item instance is passed, so the bind text depends on table data only.
                        // When the helper returns false, the label keeps its current text.
                        if (NGameProcess.NField.NFunction.NUI.NItemInfoPopup.Common.WriteBindOption(null, flyweight, out bindText) == true)
                        {
                                baseEtc.Bind.SetText(bindText);
                        }
                }

                ///<summary>
                ///인포 데이터를 기반으로 팝업을 세팅한다. 각 타입에 따라 다른 취급이 필요하다.
                ///</summary>
                public static void BasePopupSetting(BaseEtc baseEtc, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
                {
                        baseEtc.gameObject.SetActive(true);

                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = infoData.FocusItemFlyweight;

                        Setting(baseEtc, flyweight);
                }

                public static void MultipleBasePopupSetting(BaseEtc baseEtc, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
                {
                        baseEtc.gameObject.SetActive(true);

                        Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = infoData.MultipleItemFlyweight;

                        Setting(baseEtc, flyweight);

                        baseEtc.BtnClose.Handler = new BtnClose();
                        // Both lines write the same Unity transform, placing the panel at local x
                        // -504 with y and z at zero.
                        baseEtc.transform.localPosition = new UnityEngine.Vector3(-504, 0.0f, 0.0f);
                        baseEtc.gameObject.transform.localPosition = new UnityEngine.Vector3(-504, 0.0f, 0.0f);
                }
        }
}
