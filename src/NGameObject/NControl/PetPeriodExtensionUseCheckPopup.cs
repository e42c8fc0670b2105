/*
 * Confirmation popup whose description names the pet. SetTextDescription joins the localized Desc1
 * text, the pet's localized name and the Desc2 text into TextDescription. SetBackButton pushes
 * BtnCancel onto StackBackButton.
 */
using Logic.NFeature;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class PetPeriodExtensionUseCheckPopup : IControl
    {
        public CUIButton BtnConfirm;
        public CUIButton BtnCancel;

        public CUIText TextDescription;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnCancel);
        }

        public void SetTextDescription(Item petItem)
        {
            // pair must be a BinaryFlyweight; otherwise the as-cast yields null and reading
            // Language throws.
            BinaryFlyweight flyweight = petItem.Base.Flyweight.pair as BinaryFlyweight;
            string petName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(flyweight.Language);
            string preMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIPetPeriodExtensionUseCheckPopup_Desc1");
            string postSuffix = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UIPetPeriodExtensionUseCheckPopup_Desc2");

            TextDescription.SetText(preMessage + petName + postSuffix);
        }
    }
}
