namespace NGameObject.NControl.NItemInfoPopup
{
    public class SetStatListItem : UIBase.NObject.NList.UIListItem
    {
    }
}
