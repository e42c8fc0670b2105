/*
 * A buff panel list row with a label and a background. Initialize blanks the label and disables
 * the background so the row can be reused.
 */
namespace NGameObject.NControl.NMainInterface.NBuffPanel
{
    using UIBase.NComponent;
    using UIBase.NObject.NList;

    public class ListItem : UIListItem
    {
        public CUIText Label;
        public CUISprite Background;

        public void Initialize()
        {
            this.Label.SetText(string.Empty);
            this.Background.Disable();
        }
    }
}
