using NGameObject.NControl.NItemInfoPopupNew.NCommon;

namespace NGameProcess.NField.NFunction.NItemInfoPopup.NBasePopup
{
    /// <summary>
    /// The pet panel of the shop popups. A pet is shown on the same base equip panel as
    /// equipment, the way the bag's pet set fills it, so both settings go through EquipInfo.
    /// </summary>
    public static class PetInfo
    {
        public static void BasePopupSetting(BaseEquipSet baseEquipSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            EquipInfo.BasePopupSetting(baseEquipSet, infoData);
        }

        public static void MultipleBasePopupSetting(BaseEquipSet baseEquipSet, NGameObject.NObject.NField.NControl.ItemInfoPopup.InfoData infoData)
        {
            EquipInfo.MultipleBasePopupSetting(baseEquipSet, infoData);
        }
    }
}
