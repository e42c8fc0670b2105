/*
 * Runs the combined package shop. Open stores the loading model in the static instance at once.
 * LoadComplete binds the buttons and fills the balances and tabs, then either attaches a package
 * control that asked while the shop was loading or selects the first tab. Each package's behaviour
 * comes from the IStrategy in its row's Type value: its visibility, its reward mark, OnEntry and
 * OnExit around selection, and the control it shows. The model's SelectedTab and waiting-control
 * fields are the state these methods share.
 */
using System.Collections.Generic;
using UnityEngine;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage;
using TabItem = NGameObject.NControl.NCombinedPackagePopup.CombinedPackagePopupVerticalTabItem;
using Model = NGameObject.NObject.NStatic.NControl.CombinedPackagePopup;
using Flyweight = ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Flyweight;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The package shop: one tab per combined package whose offer is on, the balances, and the
    /// chosen package's own popup shown inside at the attach point.
    /// </summary>
    public static class CombinedPackagePopup
    {
        private static IStrategy getStrategy(Flyweight flyweight)
        {
            // Gives null when the row's Type value is not a strategy; RefreshTab skips such rows,
            // so every tab has one.
            return flyweight.Type.Value as IStrategy;
        }

        /// <summary>
        /// With initializeOpen the first tab's package opens; without it the caller opens the
        /// package it wants, which attaches itself.
        /// </summary>
        public static void Open(bool initializeOpen = true)
        {
            // A shop that is already open or loading is left as it is, and initializeOpen is not
            // applied to it.
            if (null != NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup) { return; }
            Model popup = Loader<Model>.Load(LoadComplete);
            popup.InitializeOpen = initializeOpen;
            NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup = popup;
        }

        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup;
            if (null == popup) { return; }
            // Cleared first; the other methods check this reference and do nothing once it is
            // gone.
            NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup = null;
            if (null != popup.SelectedTab)
            {
                // The package being shown is told to leave before the shop unloads.
                getStrategy(popup.SelectedTab.Flyweight).OnExit();
            }
            Loader<Model>.Unload(popup);
        }

        private static void LoadComplete(Model popup)
        {
            NGameObject.NControl.CombinedPackagePopup control = popup.Control;
            control.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NCombinedPackagePopup.Close();
            control.CristalChargeButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NCombinedPackagePopup.CristalCharge();
            control.Enable(true);
            // Balances and tabs are filled before any package opens, so the selection below can
            // find its tab.
            UpdateMoneyText();
            RefreshTab();

            // A package that tried to attach while the shop was loading takes precedence over
            // opening the first tab.
            if (null != popup.WaitAttachControl)
            {
                AttachControl(popup.WaitAttachControl, popup.WaitAttachCloseButton);
            }
            else if (popup.InitializeOpen && 0 < control.VerticalTabList.Count)
            {
                // The first tab after sorting is selected by its tab order, which SelectTab uses
                // to find it.
                SelectTab((control.VerticalTabList.Search(0).Item as TabItem).TabOrder);
            }
        }

        /// <summary>
        /// Rebuilds the tabs in tab order from the packages whose offer is on, with the new mark
        /// on those holding a reward.
        /// </summary>
        public static void RefreshTab()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup;
            if (null == popup || null == popup.Control) { return; }
            popup.Control.VerticalTabList.RemoveAll();
            // The selected tab's order is kept because RemoveAll drops the tab items; int.MinValue
            // marks that nothing was selected.
            int selected = (null == popup.SelectedTab) ? int.MinValue : popup.SelectedTab.TabOrder;
            popup.SelectedTab = null;
            foreach (KeyValuePair<int, Flyweight> pair in ClientLogic.Table.NFlyweight.NUI.CombinedPackage.Static.Instance.TabOrderTree)
            {
                IStrategy strategy = getStrategy(pair.Value);
                // Rows without a strategy, or whose strategy reports them as not visible, get no
                // tab.
                if (null == strategy || false == strategy.IsVisible()) { continue; }

                var tab = popup.Control.VerticalTabList.Add(new UIBase.NComponent.NList.ListItem(), false) as TabItem;
                tab.TabOrder = pair.Key;
                tab.Flyweight = pair.Value;
                string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(pair.Value.Title.Value);
                tab.ActiveTabTitle.SetText(title, false);
                tab.InactiveTabTitle.SetText(title, false);
                tab.NewMark.SetActive(strategy.IsReward());
                tab.Button.Handler = new NGameProcess.NStatic.NHandler.NControl.NCombinedPackagePopup.SelectTab();
                // The tab order is the key the button returns when pressed.
                tab.Button.SetReturnKey(pair.Key);
                // The previous selection is restored by order if its package is still visible;
                // otherwise no tab stays selected, and OnExit is not called.
                if (pair.Key == selected) { popup.SelectedTab = tab; }
            }
            popup.Control.VerticalTabList.Sort();
            showSelectedTab(popup);
        }

        private static void showSelectedTab(Model popup)
        {
            foreach (UIBase.NComponent.NList.ListItem listItem in popup.Control.VerticalTabList.ListItem)
            {
                var tab = listItem.Item as TabItem;
                // The selected tab shows its active title; every other tab shows its inactive one.
                tab.ActiveTabTitle.gameObject.SetActive(tab == popup.SelectedTab);
                tab.InactiveTabTitle.gameObject.SetActive(tab != popup.SelectedTab);
                tab.Button.SetState(tab == popup.SelectedTab, true);
            }
        }

        /// <summary>
        /// Leaves the shown package and opens the one of the tab.
        /// </summary>
        public static void SelectTab(int tabOrder)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup;
            if (null == popup || null == popup.Control) { return; }
            TabItem target = null;
            foreach (UIBase.NComponent.NList.ListItem listItem in popup.Control.VerticalTabList.ListItem)
            {
                var tab = listItem.Item as TabItem;
                if (tab.TabOrder == tabOrder) { target = tab; }
            }
            // An unknown order, or the tab already shown, does nothing, so selecting the shown tab
            // again does not run OnExit and OnEntry again.
            if (null == target || target == popup.SelectedTab) { return; }

            if (null != popup.SelectedTab)
            {
                // The old package leaves before the new one is selected and entered.
                getStrategy(popup.SelectedTab.Flyweight).OnExit();
            }
            popup.SelectedTab = target;
            showSelectedTab(popup);
            getStrategy(target.Flyweight).OnEntry();
        }

        /// <summary>
        /// Puts a package popup inside the shop, its own close button closing the shop. Without a
        /// shop it stays on its own; while the shop loads it waits.
        /// </summary>
        public static void AttachControl(NGameObject.NControl.IControl control, UIBase.NComponent.CUIButton closeButton)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup;
            if (null == popup) { return; }
            // A shop that is still loading has no control yet; the package is parked here, and
            // LoadComplete attaches it later.
            if (null == popup.Control)
            {
                popup.WaitAttachControl = control;
                popup.WaitAttachCloseButton = closeButton;
                return;
            }
            popup.WaitAttachControl = null;
            popup.WaitAttachCloseButton = null;

            // Reparented under the attach point, with its local position zeroed and its scale
            // reset to one.
            control.transform.parent = popup.Control.AttachPoint.transform;
            control.transform.localPosition = Vector3.zero;
            control.transform.localScale = Vector3.one;
            // The package's close button now closes the whole shop.
            closeButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NCombinedPackagePopup.Close();

            // The tab of the package that attached itself becomes the selected one.
            foreach (UIBase.NComponent.NList.ListItem listItem in popup.Control.VerticalTabList.ListItem)
            {
                var tab = listItem.Item as TabItem;
                // Matched by control reference. This only marks the tab, without OnEntry or
                // OnExit, and with no match the selection stays as it was.
                if (getStrategy(tab.Flyweight).GetControl() == control) { popup.SelectedTab = tab; }
            }
            showSelectedTab(popup);
        }

        public static void UpdateMoneyText()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.CombinedPackagePopup;
            if (null == popup || null == popup.Control) { return; }
            NGameObject.NControl.CombinedPackagePopup control = popup.Control;
            // Each balance is written to both its FG and its BG text.
            control.CristalValueTextFG.SetText(Logic.Static.Entity.Account.Cash);
            control.CristalValueTextBG.SetText(Logic.Static.Entity.Account.Cash);
            control.GoldleafValueTextFG.SetText(Logic.Static.Entity.User.Bag.GoldLeaf);
            control.GoldleafValueTextBG.SetText(Logic.Static.Entity.User.Bag.GoldLeaf);
            control.MethoValueTextFG.SetText(Logic.Static.Entity.User.Bag.Money);
            control.MethoValueTextBG.SetText(Logic.Static.Entity.User.Bag.Money);
        }
    }
}
