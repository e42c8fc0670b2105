/*
 * Drives the popups for using a Rebirth Flame or Karma Scissors item: a main popup, a selection
 * popup listing the equipped and bagged items the used item can act on, and a completion popup.
 * Each popup lives in a field of the shared Field object. Open methods load a popup only when its
 * field is null, store the object the loader returns and set UseItem, and the load callback then
 * attaches handlers and fills the content. The selection rows read UseItem from the main popup, so
 * the main popup has to stay open while the user selects. Close methods unload a popup and clear
 * its field so it can be opened again.
 */
using UnityEngine;

using NLoaderStatic = NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NFunction
{
	public static class BindItem
	{
#region Select Item
        /// <summary>
        /// Records the chosen item as the target to unbind and shows it in the main popup; does
        /// nothing when the main popup is not open, for example after Close.
        /// </summary>
        static public void SelectItem(
            Logic.NFeature.Item unbindItem ) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if(field.BindItemPopup == null) {
                return;
            }

            field.BindItemPopup.UnBindTargetItem = unbindItem;
            field.BindItemPopup.Control.SetItem( unbindItem );
        }
#endregion //Select Item


#region Rebirth Flame
        static public void OpenRebirthFlame(
            Logic.NFeature.Item item )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BindItemPopup != null)
            {
                return;
            }

            // The callback asserts that this field already holds the loaded object and then reads
            // UseItem, so it is expected to run after Load returns, and both assignments here must
            // be in place by then.
            field.BindItemPopup = NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemPopup>
                .Load(LoadCompleteBindItemPopupUI);

            field.BindItemPopup.UseItem = item;
 		}

        /// <summary>
        /// Loads the same main popup with the same callback as OpenRebirthFlame; the popup type is
        /// chosen in the callback from the used item's table data, not by which Open method was
        /// called.
        /// </summary>
        static public void OpenKarmaScissors(
            Logic.NFeature.Item item )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BindItemPopup != null)
            {
                return;
            }

            field.BindItemPopup = NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemPopup>
                .Load(LoadCompleteBindItemPopupUI);

            field.BindItemPopup.UseItem = item;
        }

        static private void LoadCompleteBindItemPopupUI(
            NGameObject.NObject.NField.NControl.BindItemPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BindItemPopup);

            field.BindItemPopup.Control.Enable(true);
            // Karma Scissors data takes precedence when an item has both kinds; when it has
            // neither, SetType is not called at all.
            if( false == field.BindItemPopup.UseItem.Base.Flyweight.KarmaScissors.Null ) {
                field.BindItemPopup.Control.SetType( NGameObject.NControl.BindItemPopup.EType.KarmaScissors );
            }
            else if( false == field.BindItemPopup.UseItem.Base.Flyweight.RebirthFlame.Null ) {
                field.BindItemPopup.Control.SetType( NGameObject.NControl.BindItemPopup.EType.RebirthFlame );
            }

            field.BindItemPopup.Control.ItemChangeButton.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemPopup.ChangeItem();
            field.BindItemPopup.Control.Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemPopup.Confirm();
            field.BindItemPopup.Control.Close.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemPopup.Close();
        }

        /// <summary>
        /// Opens the selection popup only once; a second call while it is open returns without
        /// changing anything.
        /// </summary>
        static public void OpenRebirthFlameSelectItem(
            Logic.NFeature.Item item)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BindItemSelectPopup != null)
            {
                return;
            }

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight;
            if( null == itemFlyweight && itemFlyweight.KarmaScissors.Null)
            {
                return;
            }

            field.BindItemSelectPopup = NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemSelectPopup>
                .Load(LoadCompleteBindItemRebirthFlameSelectPopupUI);

            field.BindItemSelectPopup.UseItem = item;
        }

        static private void LoadCompleteBindItemRebirthFlameSelectPopupUI(
            NGameObject.NObject.NField.NControl.BindItemSelectPopup objectControl )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BindItemSelectPopup);

            NGameObject.NControl.BindItemSelectPopup popup = field.BindItemSelectPopup.Control;
            popup.Enable(true);
            popup.Close.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemSelectPopup.Close();

            // The list is filled after the popup is enabled and its close handler attached;
            // SetRebirthFlamePosableItemList returns without adding rows if the selection popup
            // field is null.
            SetRebirthFlamePosableItemList();
        }

        //Can Use Rebirth Flame?
        static private bool CanUseRebirthFlame(
            Logic.NFeature.Item unBindItem)
        {
            // Checks run in order and the first failure rejects the item: it must be tradable,
            // flagged in table data as open to Karma Scissors, equippable and not a vehicle, not
            // sealed, carry a KarmaScissorsCount of at most 1, and have table KarmaScissorsCount
            // data. A count of 0 or 1 passes the count check, while 2 rejects.
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight unBindItemF = unBindItem.Base.Flyweight;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight unBindItemClientF
                = unBindItemF.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            if(false == unBindItemF.Trade)
            {
                return false;
            }

            //Rebirth Flame 사용 가능?
            if(false == unBindItemF.Bind.KarmaScissors)
            {
                return false;
            }

            //장착 불가 아이템
            if (unBindItemF.Equip.Null
                || false == unBindItemF.Vehicle.Null)
            {
                return false;
            }

            //인 장착 아이템
            if (false == unBindItemF.Equip.Null
                && unBindItem.Equip.IsSealed)
            {
                return false;
            }

            //같은 타입의 환생의 불꽃유물 장착 불가
            if(1 < unBindItem.Base.KarmaScissorsCount)
            {
                return false;
            }

            //판매 불가아이템
            if(unBindItemF.KarmaScissorsCount.Null)
            {
                return false;
            }

            return true;
        }

        //By item list making
        static private void SetRebirthFlamePosableItemList()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BindItemSelectPopup == null)
            {
                return;
            }

            NGameObject.NControl.BindItemSelectPopup popup = field.BindItemSelectPopup.Control;
            // Equipped suit slots are scanned before the bag, and each passing item gets a row 108
            // high. Every row is given the main popup's UseItem, so field.BindItemPopup has to be
            // loaded here.
            foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slot in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                if( false == CanUseRebirthFlame(slot.Value.Item) )
                {
                    continue;
                }

                UnityEngine.Vector2 listItemSize = new UnityEngine.Vector2(0, 108);
                UIBase.NObject.NList.UIListItem item = popup.SelectItemList.Add(
                    new UIBase.NComponent.NList.ListItem(listItemSize), false);

                NGameObject.NControl.NBindItemSelectPopup.SelectItem component =
                    item as NGameObject.NControl.NBindItemSelectPopup.SelectItem;
                component.SetItem(field.BindItemPopup.UseItem, slot.Value.Item);
            }

            foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.Item> item in Logic.Static.Entity.User.Bag.ItemTree)
            {
                if( false == CanUseRebirthFlame(item.Value) )
                {
                    continue;
                }

                UnityEngine.Vector2 listItemSize = new UnityEngine.Vector2(0, 108);
                UIBase.NObject.NList.UIListItem component = popup.SelectItemList.Add(
                    new UIBase.NComponent.NList.ListItem(listItemSize), false);

                NGameObject.NControl.NBindItemSelectPopup.SelectItem itemComponent =
                    component as NGameObject.NControl.NBindItemSelectPopup.SelectItem;
                itemComponent.SetItem(field.BindItemPopup.UseItem, item.Value);
            }

            // Sorting runs after all rows are added, so the order of the two loops does not decide
            // the final row order.
            popup.SelectItemList.Sort();
        }
#endregion Rebirth Flame


#region Karma Scissors
        /// <summary>
        /// Mirrors OpenRebirthFlameSelectItem but registers the Karma Scissors callback, which
        /// filters candidates with CanUseKarmaScissors against this item's table data.
        /// </summary>
        static public void OpenKarmaScissorsSelectItem(
            Logic.NFeature.Item item )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BindItemSelectPopup != null)
            {
                return;
            }

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = item.Base.Flyweight;
            if( null == itemFlyweight && itemFlyweight.KarmaScissors.Null )
            {
                return;
            }

            field.BindItemSelectPopup = NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemSelectPopup>
                .Load( LoadCompleteBindItemKarmaScissorsSelectPopupUI );

            field.BindItemSelectPopup.UseItem = item;
        }

        static private void LoadCompleteBindItemKarmaScissorsSelectPopupUI(
            NGameObject.NObject.NField.NControl.BindItemSelectPopup objectControl )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert( objectControl == field.BindItemSelectPopup );

            NGameObject.NControl.BindItemSelectPopup popup = field.BindItemSelectPopup.Control;
            popup.Enable( true );
            popup.Close.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemSelectPopup.Close();

            SetPosibleItemList();
        }

        //Can Use Karma Scissors?
        static private bool CanUseKarmaScissors(
            Logic.NFeature.Item unBindItem, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight useItem )
        {
            // Checks run in order and the first failure rejects the target: the scissors must be
            // tradable and carry Karma Scissors data, and the target must be bound, allow Karma
            // Scissors, not be sealed, have enough count left, be equippable and not a vehicle,
            // and have a grade that matches one of the scissors' grades.
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight unBindItemF = unBindItem.Base.Flyweight;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight unBindItemClientF
                = unBindItemF.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight useItemClientF
                = useItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            //판매 불가능 or 사용 불가 아이템
            if( false == useItem.Trade ) {
                return false;
            }

            //업경 가위
            if( !!useItem.KarmaScissors.Null ) {
                return false;
            }

            //사용 불가아이템
            if (false == unBindItem.Base.IsBind) {
                return false;
            }

            //귀속 해제 가능?
            if (false == unBindItemF.Bind.KarmaScissors) {
                return false;
            }

            //인 장착 아이템
            if (false == unBindItemF.Equip.Null
                && unBindItem.Equip.IsSealed) {
                return false;
            }

            //최대 귀속 해제수보다 많은 경우
            int leftCount = unBindItem.Base.KarmaScissorsCount;
            int removeCount = useItem.KarmaScissors.SubtractionCount;
            // With a leftCount of 2 and a SubtractionCount of 3 the result is -1 and the item is
            // rejected; with 3 and 3 the result is 0 and the item is still allowed, so the count
            // may reach exactly zero.
            if( 0 > leftCount - removeCount ) {
                return false;
            }

            //장착 불가 아이템
            if (unBindItemF.Equip.Null
                || false == unBindItemF.Vehicle.Null) {
                return false;
            }

            //등급 확인
            if( null == unBindItemClientF.Equip.Grade 
                || ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight.Type.None == unBindItemClientF.Equip.Grade.type ) {
                return false;
            }

            // Null grade entries are skipped, and one match is enough; later iterations never
            // reset the flag.
            bool equalGradeFlag = false;
            foreach (ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade in useItemClientF.KarmaScissors.GradeElements) {
                if (null == grade) {
                    continue;
                }

                if (unBindItemClientF.Equip.Grade.type == grade.type) {
                    equalGradeFlag = true;
                }
            }

            if( false == equalGradeFlag ) {
                return false;
            }

            return true;
        }

        //By item list making
        static private void SetPosibleItemList() {
            // The selection popup is read without a null check, so this relies on being called
            // from that popup's load callback.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.BindItemSelectPopup popup = field.BindItemSelectPopup.Control;

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight bindFlyweight = field.BindItemSelectPopup.UseItem.Base.Flyweight;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight bindClientFlyweight 
                = bindFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            // When the used item has no Karma Scissors data, the method returns before adding
            // rows, so the list stays empty and is never sorted.
            if( bindFlyweight.KarmaScissors.Null ) {
                return;
            }

            foreach(System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.NProperty.Suit.Slot> slot in Logic.Static.Entity.User.Property.Suit.SlotTree) {
                if( false == CanUseKarmaScissors( slot.Value.Item , bindFlyweight) ) {
                    continue;
                }

                UnityEngine.Vector2 listItemSize = new UnityEngine.Vector2(0, 108);
                UIBase.NObject.NList.UIListItem item = popup.SelectItemList.Add(
                    new UIBase.NComponent.NList.ListItem(listItemSize), false);

                NGameObject.NControl.NBindItemSelectPopup.SelectItem component =
                    item as NGameObject.NControl.NBindItemSelectPopup.SelectItem;
                // Each row pairs the main popup's UseItem with the candidate, so the main popup
                // must be open as well.
                component.SetItem( field.BindItemPopup.UseItem, slot.Value.Item );
            }

            foreach (System.Collections.Generic.KeyValuePair<ulong, Logic.NFeature.Item> item in Logic.Static.Entity.User.Bag.ItemTree) {
                if( false == CanUseKarmaScissors( item.Value , bindFlyweight) ) {
                    continue;
                }

                UnityEngine.Vector2 listItemSize = new UnityEngine.Vector2(0, 108);
                UIBase.NObject.NList.UIListItem component = popup.SelectItemList.Add(
                    new UIBase.NComponent.NList.ListItem(listItemSize), false);

                NGameObject.NControl.NBindItemSelectPopup.SelectItem itemComponent =
                    component as NGameObject.NControl.NBindItemSelectPopup.SelectItem;
                itemComponent.SetItem( field.BindItemPopup.UseItem, item.Value );
            }

            popup.SelectItemList.Sort();
        }
#endregion //Karma Scissors


#region Destroy
        /// <summary>
        /// Unloading the popup and clearing its field lets OpenRebirthFlame or OpenKarmaScissors
        /// load a fresh popup; a second call finds null and does nothing.
        /// </summary>
        static public void Close() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if( field.BindItemPopup != null ) {
                NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemPopup>.Unload( field.BindItemPopup );
                field.BindItemPopup = null;
            }
        }

        static public void SelectItemClose() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if( field.BindItemSelectPopup != null ) {
                NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemSelectPopup>.Unload( field.BindItemSelectPopup );
                field.BindItemSelectPopup = null;
            }
        }

        static public void SendPopupClose()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BindItemSendPopup != null)
            {
                NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemSendPopup>.Unload(field.BindItemSendPopup);
                field.BindItemSendPopup = null;
            }
        }

        static public void ComplatePopupClose() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BindItemComplatePopup != null) {
                NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemComplatePopup>.Unload(field.BindItemComplatePopup);
                field.BindItemComplatePopup = null;
            }
        }
#endregion //Destroy

#region Render
        static public void PlayKarmaScissors( Logic.NFeature.Item item, int itemIndex ) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if( field.BindItemPopup == null ) {
                return;
            }

            // Looks up the used item's table entry by itemIndex and takes the sound asset from its
            // client-side Karma Scissors data. It passes that sound with the target item to the
            // main popup's effect, and nothing plays when the main popup is closed.
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClientFlyweight = itemFlyweight.pair
                as  ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            NBase.NObject.NFlyweight.Asset sound = itemClientFlyweight.KarmaScissors.SoundAssetFlyweight;

            field.BindItemPopup.Control.PlayEffect( 10.0f, item , sound);
        }

        static public void PlayRebirthFlame( Logic.NFeature.Item item, int itemIndex) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if( field.BindItemPopup == null ) {
                return;
            }

            // Same lookup as PlayKarmaScissors, but the sound comes from the Rebirth Flame data.
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClientFlyweight = itemFlyweight.pair
                as  ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            NBase.NObject.NFlyweight.Asset sound = itemClientFlyweight.RebirthFlame.SoundAssetFlyweight;

            field.BindItemPopup.Control.PlayEffect(10.0f, item, sound);
        }
#endregion //Render

#region Complate
        static public void LoadComplatePopup(Logic.NFeature.Item item) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The main popup is read without a check and is unlocked before the completion popup
            // check runs, so it is unlocked even when a completion popup is already showing.
            field.BindItemPopup.Control.Unlock();
            if (field.BindItemComplatePopup == null) {
                // The variant follows the main popup's used item: Karma Scissors data selects the
                // Karma Scissors completion, and anything else selects Rebirth Flame.
                if (false == field.BindItemPopup.UseItem.Base.Flyweight.KarmaScissors.Null) {
                    if( field.BindItemComplatePopup == null ) {
                        field.BindItemComplatePopup = NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemComplatePopup>
                            .Load(LoadComplateBindItemKarmaScissorsComplatePopupUI);
                    }
                }
                else {
                    if (field.BindItemComplatePopup == null) {
                        field.BindItemComplatePopup = NLoaderStatic.Loader<NGameObject.NObject.NField.NControl.BindItemComplatePopup>
                            .Load(LoadComplateBindItemRebirthFlameComplatePopupUI);
                        // The count is copied from the result item right after Load returns so
                        // that the Rebirth Flame callback can display it; the Karma Scissors
                        // callback always passes 0 instead.
                        field.BindItemComplatePopup.DisposableUnbindCount = item.Base.KarmaScissorsCount;
                    }
                }
            }
        }

        static private void LoadComplateBindItemKarmaScissorsComplatePopupUI(
            NGameObject.NObject.NField.NControl.BindItemComplatePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BindItemComplatePopup);

            NGameObject.NControl.BindItemComplatePopup popup = field.BindItemComplatePopup.Control;
            popup.Enable(true);
            popup.Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemComplatePopup.Close();
            popup.SetDesc(0,NGameObject.NControl.BindItemComplatePopup.EType.KarmaScissors);
        }

        static private void LoadComplateBindItemRebirthFlameComplatePopupUI(
            NGameObject.NObject.NField.NControl.BindItemComplatePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BindItemComplatePopup);

            NGameObject.NControl.BindItemComplatePopup popup = field.BindItemComplatePopup.Control;
            popup.Enable(true);
            popup.Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NBindItemComplatePopup.Close();
            popup.SetDesc( field.BindItemComplatePopup.DisposableUnbindCount,NGameObject.NControl.BindItemComplatePopup.EType.RebirthFlame );
        }
#endregion //Complate
	}
}
