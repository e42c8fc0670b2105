/*
 * Switches the star force upgrade menu to the tab whose number is stored as the Key of UIBase's
 * Temp, unless that tab is already selected.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NControl;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class SelectMenuTab : NBase.NObject.IHandler
    {
        public SelectMenuTab()
        {
        }

        #region IHandler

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
            // Key must hold a boxed int for the unboxing cast to succeed before it becomes an
            // ETab. The current tab is the control's Tab.SelectIndex cast to ETab the same way.
            NGameObject.NControl.StarforceUpgrade.ETab newTab = (NGameObject.NControl.StarforceUpgrade.ETab)(int)UIBase.NComponent.Static.Instance.Temp.Key;
            NGameObject.NControl.StarforceUpgrade.ETab currTab = (NGameObject.NControl.StarforceUpgrade.ETab)NGameObject.NObject.Static.Instance.Field.StarforceUpgrade.Control.Tab.SelectIndex;

            // Picking the tab already shown returns early, so SelectMenuTab is not run again for
            // it.
            if (newTab == currTab)
            {
                return;
            }

            NFunction.StarforceUpgrade.SelectMenuTab(newTab);
        }

        #endregion
    }
}
