/*
 * Logo-popup handler that, on release, shows the select icon on each nation list entry whose label
 * text equals the key in the shared temporary slot and hides it on every other entry.
 */
namespace NGameProcess.NLogo.NHandler.NControl.NLogoPopup
{
    public class SelectNation : NBase.NObject.IHandler
    {
        public SelectNation()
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
        public void OnUp()
        {
            // The as-cast yields null when the key is not a string.
            var selectNation = UIBase.NComponent.Static.Instance.Temp.Key as string;

            var logoPopup = NGameObject.NObject.Static.Instance.Logo.LogoPopup.Control;

            foreach (UIBase.NComponent.NList.ListItem item in logoPopup.ChangeNationList.ListItem)
            {
                var nation = item.Item as NGameObject.NControl.NLogoPopup.NationListItem;

                // C# string == compares the displayed text ordinally and exactly.
                if (nation.NationText.Label.text == selectNation)
                    nation.SelectIcon.SetActive(true);
                else
                    nation.SelectIcon.SetActive(false);

            }

        }
    }
}
