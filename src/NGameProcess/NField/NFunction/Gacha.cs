/*
 * Drives the gacha shop window and the popups around a draw. OpenGachaShop loads the window once,
 * and LoadComplete wires its handlers, splits the table's shops into level groups plus a free
 * shop, and selects the first group. The selection methods store the group's shop, the gacha
 * index, one or ten draws and the free flag on the window's control; OpenConfirmPopup and Send
 * later read them. Each popup sits in its own Field slot, and closing unloads it and clears the
 * slot; closing the shop closes all five popups first. Free readiness, by coupon or by time, gates
 * the confirm popup and also drives the free marks in UpdateFreeTime.
 */
namespace NGameProcess.NField.NFunction
{
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NObject = NGameObject.NObject.NField.NControl;
    using NGachaHandler = NGameProcess.NField.NHandler.NControl.NGacha;
    using NPopupHandler = NGameProcess.NField.NHandler.NControl.NGoodsShop.NGacha;
    using ShopFlyweight = Logic.NTable.NFlyweight.NShop.GachaShop.Flyweight;

    /// <summary>
    /// Gacha shop: the level group and gacha (equipment, armour, accessory; one or ten draws,
    /// free draws by time or coupon) the player picks, and the popups around a draw.
    /// </summary>
    public static class Gacha
    {
        /// <summary>
        /// Only one shop window is held: while field.Gacha is set, this call returns.
        /// </summary>
        public static void OpenGachaShop()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.Gacha)
                return;

            // The slot holds the object Load returns; LoadComplete fills its control once loading
            // is done.
            field.Gacha = Loader<NObject.Gacha>.Load(LoadComplete);
        }

        private static void LoadComplete(NObject.Gacha objectControl)
        {
            var control = objectControl.Control;
            control.CloseButton.Handler = new NGachaHandler.Close();
            control.Button1.Handler = new NGachaHandler.Button1();
            control.Button2.Handler = new NGachaHandler.Button2();
            control.Button3.Handler = new NGachaHandler.Button3();
            control.Button4.Handler = new NGachaHandler.Button4();
            control.ButtonFree.Handler = new NGachaHandler.ButtonFree();
            control.OneTimeEquip.Handler = new NGachaHandler.OneTimeEquip();
            control.TenTimeEquip.Handler = new NGachaHandler.TenTimeEquip();
            control.OneTimeFreeEquip.Handler = new NGachaHandler.OneTimeEquipFree();
            control.OneTimeArmor.Handler = new NGachaHandler.OneTimeArmor();
            control.TenTimeArmor.Handler = new NGachaHandler.TenTimeArmor();
            control.OneTimeFreeArmor.Handler = new NGachaHandler.OneTimeArmorFree();
            control.OneTimeAcc.Handler = new NGachaHandler.OneTimeAcc();
            control.TenTimeAcc.Handler = new NGachaHandler.TenTimeAcc();
            control.OneTimeFreeAcc.Handler = new NGachaHandler.OneTimeAccFree();
            control.ButtonCristalInfo.Handler = new NGachaHandler.CristalInfo();

            // The list is rebuilt so that index i of listLevelGroupButton is Button(i+1).
            // SelectLevelGroupButton uses the same index for listGachaFlyweight.
            control.listLevelGroupButton.Clear();
            control.listLevelGroupButton.AddRange(new[] { control.Button1, control.Button2, control.Button3, control.Button4 });

            // The shops of the table in order are the level groups; the free one is kept apart.
            control.listGachaFlyweight.Clear();
            control.FreeGachaFlyweight = null;
            // Level groups follow the container's order. With more than one free shop in the
            // table, the last one read is kept.
            foreach (Swift.Infra.NFlyweight.AFlyweight entry in Logic.NTable.NFlyweight.NShop.GachaShop.Static.Instance.Container)
            {
                var shop = entry as ShopFlyweight;
                if (shop.Free.Value)
                    control.FreeGachaFlyweight = shop;
                else
                    control.listGachaFlyweight.Add(shop);
            }

            control.Cristal.SetText(Logic.Static.Entity.Account.Cash);
            control.Enable(true);
            // The window opens on the first level group.
            SelectLevelGroupButton(0);
        }

        public static void CloseGachaShop()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.Gacha)
                return;

            // All popups are closed before the window is unloaded, so no popup slot outlives the
            // shop.
            CloseConfirmPopup();
            CloseLevelConfirmPopup();
            CloseLackCristalPopup();
            CloseFailPopup();
            CloseResultPopup();
            Loader<NObject.Gacha>.Unload(field.Gacha);
            field.Gacha = null;
        }

        /// <summary>
        /// Shows the shop of the level group; the group's button is the one pressed.
        /// </summary>
        public static void SelectLevelGroupButton(int index)
        {
            var control = Control();
            if (null == control)
                return;

            control.selectedLevelGroupIndex = index;
            // Only the pressed group's button gets the true state, and the free button is turned
            // off.
            for (int i = 0; i < control.listLevelGroupButton.Count; ++i)
                control.listLevelGroupButton[i].SetState(i == index, true);
            control.ButtonFree.SetState(false, true);
            // An index past the shop list gives no shop, and Send then does nothing. For example,
            // with 3 shops, index 3 (Button4) sets null.
            control.currentGachaShopFly = (index < control.listGachaFlyweight.Count) ? control.listGachaFlyweight[index] : null;
        }

        public static void SelectFreeButton()
        {
            var control = Control();
            if (null == control)
                return;

            // This mirrors SelectLevelGroupButton: all group buttons go off and the free one goes
            // on. The shop shown becomes FreeGachaFlyweight, which is null when the table has no
            // free shop.
            foreach (var button in control.listLevelGroupButton)
                button.SetState(false, true);
            control.ButtonFree.SetState(true, true);
            control.currentGachaShopFly = control.FreeGachaFlyweight;
        }

        /// <summary>
        /// index is the gacha: 0 equipment, 1 armour, 2 accessory.
        /// </summary>
        public static void OpenRateInfo(int index)
        {
            // Only stores the index, narrowed to ushort.
            var control = Control();
            if (null != control)
                control.selectedRateInfoIndex = (ushort)index;
        }

        /// <summary>
        /// Keeps the gacha picked (0 equipment, 1 armour, 2 accessory), one or ten draws and
        /// whether it is the free draw, then asks to confirm.
        /// </summary>
        public static void SelectGacha(int index, bool isOnetime, bool isFree)
        {
            var control = Control();
            // The pick is ignored while the control reports IsPending.
            if (null == control || control.IsPending)
                return;

            control.selectedGachaIndex = (ushort)index;
            control.isOnetime = isOnetime;
            control.isFree = isFree;
            OpenConfirmPopup();
        }

        /// <summary>
        /// The free draw of the gacha is ready once its free time has passed, or while the bag
        /// holds a gacha coupon; a paid draw needs crystals in the account, else the lack popup
        /// opens instead.
        /// </summary>
        public static void OpenConfirmPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            var control = Control();
            // At most one confirm popup is held; while one is open this call does nothing.
            if (null == control || null != field.GachaConfirmPopup)
                return;

            // A free draw that is not ready opens nothing at all.
            if (control.isFree && false == IsFreeReady(control.selectedGachaIndex))
                return;

            // A paid draw with Cash of 0 or less opens the lack popup instead; the popup is loaded
            // only if it is not already open.
            if (false == control.isFree && 0 >= Logic.Static.Entity.Account.Cash)
            {
                if (null == field.GachaLackCristalPopup)
                    field.GachaLackCristalPopup = Loader<NObject.NGacha.GachaLackCristalPopup>.Load(LoadCompleteLackCristal);
                return;
            }

            field.GachaConfirmPopup = Loader<NObject.NGacha.GachaConfirmPopup>.Load(LoadCompleteConfirm);
        }

        private static void LoadCompleteConfirm(NObject.NGacha.GachaConfirmPopup objectControl)
        {
            var control = objectControl.Control;
            var gacha = Control();
            // The coupon icon shows only for a free draw while the bag holds a coupon. A free draw
            // earned by time shows neither the coupon nor the crystal sprite, and a paid draw
            // shows only the crystal.
            bool coupon = gacha.isFree && 0 < GetCouponCount();
            control.ButtonConfirm.Handler = new NPopupHandler.NConfirm.Confirm();
            control.ButtonCancel.Handler = new NPopupHandler.NConfirm.Cancel();
            control.CouponSprite.SetActive(coupon);
            control.CristalSprite.SetActive(false == gacha.isFree);
            if (coupon)
                control.CouponSprite.SetSprite(CouponIconName());
            control.Cristal.SetText(Logic.Static.Entity.Account.Cash);
            control.Enable(true);
        }

        private static void LoadCompleteLackCristal(NObject.NGacha.GachaLackCristalPopup objectControl)
        {
            objectControl.Control.ButtonConfirm.Handler = new NPopupHandler.NLackCristal.Confirm();
            objectControl.Control.ButtonCancel.Handler = new NPopupHandler.NLackCristal.Cancel();
            objectControl.Control.Enable(true);
        }

        /// <summary>
        /// Confirms the draw: asks the server for the picked gacha of the shop shown; its answer
        /// closes the confirm popup.
        /// </summary>
        public static void Send()
        {
            var control = Control();
            if (null == control || null == control.currentGachaShopFly)
                return;
            // Sends the index of the shop shown, the gacha index, one or ten draws, and the free
            // flag.
            Logic.NPerform.NGame.NItem.QA_Gacha.Send(control.currentGachaShopFly.Index.Value, control.selectedGachaIndex, control.isOnetime, control.isFree);
        }

        /// <summary>
        /// Like the other close methods, this does nothing when the popup is closed; otherwise it
        /// unloads the popup and clears the slot so the popup can be opened again.
        /// </summary>
        public static void CloseConfirmPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.GachaConfirmPopup)
                return;
            Loader<NObject.NGacha.GachaConfirmPopup>.Unload(field.GachaConfirmPopup);
            field.GachaConfirmPopup = null;
        }

        public static void CloseLackCristalPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.GachaLackCristalPopup)
                return;
            Loader<NObject.NGacha.GachaLackCristalPopup>.Unload(field.GachaLackCristalPopup);
            field.GachaLackCristalPopup = null;
        }

        public static void CloseFailPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.GachaFailPopup)
                return;
            Loader<NObject.NGacha.GachaFailPopup>.Unload(field.GachaFailPopup);
            field.GachaFailPopup = null;
        }

        public static void CloseLevelConfirmPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.GachaLevelConfirmPopup)
                return;
            Loader<NObject.NGacha.GachaLevelConfirmPopup>.Unload(field.GachaLevelConfirmPopup);
            field.GachaLevelConfirmPopup = null;
        }

        public static void CloseResultPopup()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.GachaResultPopup)
                return;
            Loader<NObject.NGacha.GachaResultPopup>.Unload(field.GachaResultPopup);
            field.GachaResultPopup = null;
        }

        /// <summary>
        /// Shows again the level group the player had picked.
        /// </summary>
        public static void LevelConfirmPopupShowGachaFit()
        {
            // Applying selectedLevelGroupIndex again also turns the free button off and resets the
            // shop shown to that group's.
            var control = Control();
            if (null != control)
                SelectLevelGroupButton(control.selectedLevelGroupIndex);
        }

        /// <summary>
        /// Gacha coupons over all bag stacks.
        /// </summary>
        public static int GetCouponCount()
        {
            // Sums the stacks of every item whose flyweight has GachaCoupon set, over all coupon
            // kinds; stacks of 3 and 2 give 5.
            int count = 0;
            foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
            {
                if (false == item.Base.Flyweight.GachaCoupon.Null)
                    count += item.Normal.StackCount;
            }
            return count;
        }

        /// <summary>
        /// Icon of the first gacha coupon in the bag, empty when there is none.
        /// </summary>
        public static string CouponIconName()
        {
            // Takes the first coupon in ItemTree order that has a client flyweight.
            foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
            {
                var pair = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                if (false == item.Base.Flyweight.GachaCoupon.Null && null != pair)
                    return pair.IconName;
            }
            return string.Empty;
        }

        /// <summary>
        /// While the table has a free gacha and a free draw is ready, the quick shop menu and the
        /// shop's free mark say so.
        /// </summary>
        public static void UpdateFreeTime()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
                return;

            // hasFree becomes true when any shop in the table is free.
            bool hasFree = false;
            foreach (Swift.Infra.NFlyweight.AFlyweight entry in Logic.NTable.NFlyweight.NShop.GachaShop.Static.Instance.Container)
                hasFree |= (entry as ShopFlyweight).Free.Value;

            // With a coupon in the bag, IsFreeReady is true for every index, so ready then depends
            // only on hasFree.
            bool ready = hasFree && (IsFreeReady(0) || IsFreeReady(1) || IsFreeReady(2));
            // The menu notify is only ever turned on here; when not ready, the menu's mark is left
            // as it was.
            if (ready)
                field.MainInterface.Control.MenuContainer.SetNewNotify(NGameObject.NControl.NMainInterface.MenuContainer.MenuType.QuickShop, true);

            var control = Control();
            // The shop's own marks are set only while the window is open, and both follow ready.
            if (null != control)
            {
                control.NotifyFree.SetActive(ready);
                control.NewFreeIcon.SetActive(ready);
            }
        }

        /// <summary>
        /// A coupon in the bag, or the free time of the gacha passed (0 equipment, 1 armour, 2
        /// accessory).
        /// </summary>
        private static bool IsFreeReady(int index)
        {
            // A coupon makes every gacha ready, whatever its free time says.
            if (0 < GetCouponCount())
                return true;

            var record = Logic.Static.Entity.Account.TimeRecord;
            // Index 0 reads the equipment time, 1 the armour time, and any other value the
            // accessory time.
            var time = (0 == index) ? record.GachaEquipFreeTime : (1 == index) ? record.GachaArmorFreeTime : record.GachaAccFreeTime;
            // The comparison is strict: at exactly the recorded time the free draw is not yet
            // ready.
            return Swift.Infra.Clock.Static.ServerTime.LocalTime() > time.dateTime;
        }

        /// <summary>
        /// Returns the shop window's control, or null when the field or the window is absent; most
        /// methods here stop on null.
        /// </summary>
        private static NGameObject.NControl.Gacha Control()
        {
            var field = NGameObject.NObject.Static.Instance.Field;
            return (null == field || null == field.Gacha) ? null : field.Gacha.Control;
        }
    }
}
