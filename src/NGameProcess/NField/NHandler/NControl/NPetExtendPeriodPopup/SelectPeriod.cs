/*
 * Handles a tap on one period entry in the pet extension popup. It reads the tapped PeriodItem
 * from Temp.Key, stores its PeriodFlyweight as the popup's SelectPeriod, and updates every list
 * entry's button so only the tapped one is set on.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetExtendPeriodPopup
{
    public class SelectPeriod : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NControl.NPetExtendPeriodPopup.PeriodItem periodItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NPetExtendPeriodPopup.PeriodItem;
            
            
            NGameObject.NControl.PetExtendPeriodPopup control = NGameObject.NObject.Static.Instance.Field.PetExtendPeriodPopup.Control;
            // This is the value the Ok handler checks and sends.
            control.SelectPeriod = periodItem.PeriodFlyweight;



            // Each item is visited, so any previous selection is switched off in the same pass.
            // The match is by reference to the tapped PeriodItem.
            foreach(UIBase.NComponent.NList.ListItem listItem in control.PeriodList.ListItem)
            {
                NGameObject.NControl.NPetExtendPeriodPopup.PeriodItem item = listItem.Item as NGameObject.NControl.NPetExtendPeriodPopup.PeriodItem;
                if(item == periodItem)
                {
                    // The first argument is the on/off state, and every entry passes true as the
                    // second.
                    item.Button.SetState(true, true);
                }
                else
                {
                    item.Button.SetState(false, true);
                }
            }
        }

        #endregion

    }

}
