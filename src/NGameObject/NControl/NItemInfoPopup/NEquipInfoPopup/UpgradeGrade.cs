namespace NGameObject.NControl.NItemInfoPopup.NEquipInfoPopup
{
    /// <summary>
    /// Upgrade level marks of the equipment info popup, the same as the item info popup's.
    /// </summary>
    public class UpgradeGrade : NItemInfoPopupNew.NCommon.NBaseEquip.UpgradeGrade
    {
    }
}
