/*
 * Popup with three login pages, whose tabs ETab lists. SetBackButton pushes CloseButton onto
 * StackBackButton without checking it for null.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;

    public class AssociationPopup : IControl
    {
        public CUIButton ButtonEmailIDLogin;
        public CUIButton CloseButton;
        public NAssociationPopup.EmailPage EmailPage;
        public NAssociationPopup.MaplePage MaplePage;
        public NAssociationPopup.NaverPage NaverPage;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }

        public enum ETab
        {
            EmailID,
            MapleID,
            NaverID
        }
    }
}
