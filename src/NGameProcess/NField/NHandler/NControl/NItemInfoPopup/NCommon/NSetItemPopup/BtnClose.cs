/*
 * Hides the set-item popup in all four places it can appear: the single and compared views of both
 * the equip and the cash-equip popup sets. It hides all four regardless of which one was open.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NCommon.NSetItemPopup
{
using NGameObject;
using NBase.NObject;
using NGameObject.NObject;
using Static = NGameObject.NObject.Static;

public class BtnClose : IHandler
{
    public BtnClose()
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

    //! 닫기
    public void OnUp()
    {
        NGameObject.NObject.Field Field = Static.Instance.Field;

        Field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.gameObject.SetActive(false);
        Field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.gameObject.SetActive(false);
        Field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.gameObject.SetActive(false);
        Field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.gameObject.SetActive(false);
    }
}

}
