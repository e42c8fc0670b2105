namespace NGameObject.NControl.NItemInfoPopup
{
    public class StatListItem : UIBase.NObject.NList.UIListItem
    {
    }
}
