namespace NGameObject.NControl.NItemInfoPopup
{
    /// <summary>
    /// Row of the set-item detail popup: the same parts, line, label and info rows as the item
    /// popup's set ability list.
    /// </summary>
    public class SetStatListItem : NItemPopupSetItemPopup.SetItemAbilityListItem
    {
    }
}
