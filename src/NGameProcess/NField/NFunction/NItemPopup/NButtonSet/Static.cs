/*
 * Single shared entry point for item-popup buttons. It owns one Register, fills it at
 * construction, and runs the draw list registered for a button type. Setting uses the popup type
 * and enable flag passed in, and turns the popup and its button set on or off. Draw works out the
 * popup type from the item's static data strategy, always activates the popup, and looks up the
 * list by info.ButtonType.
 */
using NGameObject.NControl.NItemPopup;
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet
{
    public class Static
    {
        Register register = new Register();

        Static()
        {
            Regist();
        }

        /// <summary>
        /// The static initializer runs the private constructor, which calls Regist. The table is
        /// therefore already filled when Instance is first read.
        /// </summary>
        static Static instance = new Static();
        public static Static Instance
        {
            get
            {
                return instance;
            }
        }
         

        /// <summary>
        /// Can be called again to rebuild the table, because Execute clears it before registering.
        /// </summary>
        public void Regist()
        {
            register.Execute();
        }
        public void Setting(PopupType popupType, ButtonType buttonType, Popup popup, bool enable)
        {
            Register.DrawButtonListData popupDrawData = null;
            bool cond = register.DrawButtonListTree.TryGetValue(buttonType, out popupDrawData);
            // An unregistered button type returns here without changing the popup's active state.
            if (cond == false) return;

            popup.gameObject.SetActive(enable);
            popup.ButtonSet.gameObject.SetActive(enable);

            foreach (IDraw buttonDraw in popupDrawData.DrawButtonList)
            {
                buttonDraw.Setting(popupType, popup, enable);
            }
        }

        public void Draw(Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            // The popup type comes from the item's static data: its NewType is cast to IStrategy,
            // which maps the info to a PopupType.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight staticData = info.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            NStrategy.IStrategy strategy = (object)staticData.NewType as NStrategy.IStrategy;
            NGameObject.NControl.NItemPopup.Types.PopupType type = strategy.GetPopupType(info);


            Register.DrawButtonListData drawList = null;
            // The lookup key is info.ButtonType. A miss returns before the popup is activated.
            bool cond = register.DrawButtonListTree.TryGetValue(info.ButtonType, out drawList);
            if (cond == false)
                return;

            popup.gameObject.SetActive(true);
            popup.ButtonSet.gameObject.SetActive(true);

            foreach (IDraw buttonDraw in drawList.DrawButtonList)
            {
                buttonDraw.Draw(type, popup, info);
            }
        }
    }
}
