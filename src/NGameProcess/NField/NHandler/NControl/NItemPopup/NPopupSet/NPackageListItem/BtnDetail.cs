/*
 * Highlights one package list row and opens its item details on release. Every row is reset to the
 * default box before the chosen row is switched to the selected box. The details popup receives
 * the row's period flyweight and cost as package detail data.
 */
using System.Collections.Generic;
using NGameObject.NObject;
using NGameObject.NControl.NItemPopup.NPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NPackageList;
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NBoxList;
using UI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NPopupSet.NPackageListItem
{
    public class BtnDetail : NBase.NObject.IHandler
    {
        /// <summary>
        /// The owning popup is used here to reach its package list rows.
        /// </summary>
        public NGameObject.NControl.NItemPopup.Popup Popup;
        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight MultiItemFlyweight;
        public Logic.NTable.NFlyweight.NItem.Period.Flyweight PeriodFlyweight;
        /// <summary>
        /// The cost passed through with the period into the package detail data shown in the popup.
        /// </summary>
        public int Cost;

        public BtnDetail(
            NGameObject.NControl.NItemPopup.Popup popup,
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight multiItemFlyweight,
            Logic.NTable.NFlyweight.NItem.Period.Flyweight periodFlyweight,
            int cost
            )
        {
            Popup = popup;
            MultiItemFlyweight = multiItemFlyweight;
            PeriodFlyweight = periodFlyweight;
            Cost = cost;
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
            // Resetting every row first makes sure at most one row shows the selected box at a
            // time.
            using (List<UIBase.NComponent.NList.ListItem>.Enumerator enumerator = Popup.PopupSet.PackageList.ListItem.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var current = enumerator.Current;
                    var packageListItem = current.Item as PackageListItem;
                    packageListItem.DefaultBoxObject.SetActive(true);
                    packageListItem.SelectedBoxObject.SetActive(false);
                }
            }

            // The chosen row comes from the shared UI component's Key, not from a field of this
            // handler.
            PackageListItem packageItem = UIBase.NComponent.Static.Instance.Temp.Key as PackageListItem;
            packageItem.DefaultBoxObject.SetActive(false);
            packageItem.SelectedBoxObject.SetActive(true);

            NGameObject.NControl.NItemPopup.NData.ContentsData getitem = new NGameObject.NControl.NItemPopup.NData.ContentsData();
            NGameObject.NControl.NItemPopup.NData.ContentsData.PackageItemDetailData pd = new NGameObject.NControl.NItemPopup.NData.ContentsData.PackageItemDetailData(PeriodFlyweight, Cost);
            getitem.PackageItemDetail = pd;
   
            // The store crystal package detail contents type marks this popup as package item
            // detail, unlike the box list version, which uses none.
            NFunction.NItemPopup.ItemPopup.DirectCompareOpen(null, MultiItemFlyweight, NGameObject.NControl.NItemPopup.Types.ContentsType.Store_Crystal_PackageItemDetail, NGameObject.NControl.NItemPopup.Types.ButtonType.Multi, getitem);
        }
    }
}
