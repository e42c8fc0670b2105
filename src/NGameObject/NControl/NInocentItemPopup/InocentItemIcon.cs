namespace NGameObject.NControl.NInocentItemPopup
{
    /// <summary>
    /// Item icon of the innocence scroll popup, the same as the direct upgrade popup's icon.
    /// </summary>
    public class InocentItemIcon : NDirectUpgradePopup.DirectUpgradeIcon
    {
    }
}
