/*
 * Handles the press on the immediate-revive button of the revive popup. On release it reads the
 * current world's CashRevive settings and, depending on the flags given at construction, either
 * opens a ReviveNotifyPopup or checks the player's revive scrolls or cash. If that check passes,
 * it sends a revive request built from the player character's terrain index, x position, base
 * direction and the check icon's visibility. Opening the notify popup is split in two: OnUp starts
 * the load and stores the popup in field.ReviveNotifyPopup, and LoadComplateReviveNotifyUI
 * finishes its setup once loading completes.
 */
namespace NGameProcess.NField.NHandler.NControl.NRevivePopup
{
    using NGameObject;
    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NFunction.NUI;
    using System;
    using UnityEngine;

    /// <summary>
    /// 부활 - 즉시 부활
    /// </summary>
    public class ReviveDirect : global::NBase.NObject.IHandler
    {
        /// <summary>
        /// When false, OnUp opens the notify popup instead of sending any revive request.
        /// </summary>
        private bool isReviveItem;
        /// <summary>
        /// Chooses the hyper revive item over the normal one on the item path, and decides which
        /// description the notify popup shows.
        /// </summary>
        private bool useHyper;

        /// <param name = "isReviveItem">아이템 부활 사용 여부</param>
        public ReviveDirect(bool isReviveItem, bool useHyper)
        {
            this.isReviveItem = isReviveItem;
            this.useHyper = useHyper;
        }

        // 이벤트 핸들러들 모임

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
            Field field = Static.Instance.Field;
            NGameObject.NObject.NField.Agent agent = Static.Instance.Field.PC;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldData = Logic.Static.Entity.User.Property.World.Flyweight;

            // Whether the popup's check icon is currently active in the scene hierarchy; passed
            // unchanged as the fourth argument of both revive requests.
            bool isForwordPressed = field.RevivePopup.Control.CheckIconObject.activeInHierarchy;

            Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight cashReviveSet = worldData.CashRevive;
            // A world with no CashRevive entry, or one of type None, allows no revive of either
            // kind, so the press ends with a notice before either flag is looked at.
            if (cashReviveSet == null ||
                cashReviveSet.eType == Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.None)
            {
                SystemMessage.Notify("UnUsable_ReviveWorld");
                return;
            }

            if (isReviveItem == false)
            {
                // Keeps a second popup from being loaded while one is already stored on the field.
                if (field.ReviveNotifyPopup != null)
                {
                    return;
                }

                // The load callback asserts that the loaded control is field.ReviveNotifyPopup and
                // reads UseHyper, so it relies on this assignment and the next one having run
                // before loading completes.
                field.ReviveNotifyPopup = Loader<ReviveNotifyPopup>.Load(LoadComplateReviveNotifyUI);
                field.ReviveNotifyPopup.UseHyper = useHyper;
                return;
            }

            // Any type other than None and Item falls to the cash branch.
            bool isItemRevive = (cashReviveSet.eType == Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item);
            if (isItemRevive)
            {
                // LastItemCost is the fallback only when ItemReviveInfos is empty; otherwise the
                // loop takes the first entry's cost and stops, asserting that entry's Count is 1.
                // Example: a first entry with ItemCost 3 and a possession of 2 scrolls fails the
                // checks below.
                int itemCost = cashReviveSet.LastItemCost;
                foreach (var itemReviveInfo in cashReviveSet.ItemReviveInfos)
                {
                    Swift.Infra.Trace.Assert(1 == itemReviveInfo.Count.Value);
                    itemCost = itemReviveInfo.ItemCost.Value;
                    break;
                }

                if (useHyper)
                {
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight hyperReviveItemData = cashReviveSet.HyperReviveItemCode;
                    if (hyperReviveItemData == null)
                    {
                        SystemMessage.Notify("UnUsable_ReviveWorld");
                        return;
                    }

                    // A count of zero or less and a count below itemCost both end in the same
                    // lack-of-scroll notice; the request is sent only when possessionCount is at
                    // least itemCost.
                    int possessionCount = NFunction.Common.GetPeriodItemStackCount(hyperReviveItemData);
                    if (possessionCount <= 0)
                    {
                        SystemMessage.Notify("Revive_LackReviveScroll");
                        return;
                    }
                    else if (possessionCount < itemCost)
                    {
                        SystemMessage.Notify("Revive_LackReviveScroll");
                        return;
                    }

                    // The last argument true marks the hyper item; the normal item branch sends
                    // false.
                    Logic.NPerform.NGame.NWorld.CQ_ReviveItem.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.BaseDirection, isForwordPressed, true);
                }
                else
                {
                    // Same checks as the hyper branch, made against the normal revive item.
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight reviveItemData = cashReviveSet.reviveItemCode;
                    if (reviveItemData == null)
                    {
                        SystemMessage.Notify("UnUsable_ReviveWorld");
                        return;
                    }

                    int possessionCount = NFunction.Common.GetPeriodItemStackCount(reviveItemData);
                    if (possessionCount <= 0)
                    {
                        SystemMessage.Notify("Revive_LackReviveScroll");
                        return;
                    }
                    else if (possessionCount < itemCost)
                    {
                        SystemMessage.Notify("Revive_LackReviveScroll");
                        return;
                    }

                    Logic.NPerform.NGame.NWorld.CQ_ReviveItem.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.BaseDirection, isForwordPressed, false);
                }
            }
            else
            {
                // As with items, LastCost applies only when CashReviveInfos is empty; otherwise
                // the first entry's CristalCost is used. Example: CristalCost 50 with Account.Cash
                // 49 gives Revive_LackCash, while Cash 50 sends the request.
                int cost = cashReviveSet.LastCost;
                foreach (Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.CashReviveInfo cashReviveInfo in cashReviveSet.CashReviveInfos)
                {
                    Swift.Infra.Trace.Assert(1 == cashReviveInfo.Count.Value);
                    cost = cashReviveInfo.CristalCost.Value;
                    break;
                }

                if (Logic.Static.Entity.Account.Cash < cost)
                {
                    SystemMessage.Notify("Revive_LackCash");
                    return;
                }

                Logic.NPerform.NGame.NWorld.CQ_ReviveCash.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.BaseDirection, isForwordPressed);
            }
        }

        // 외부 주입

        private static void LoadComplateReviveNotifyUI(ReviveNotifyPopup objectControl)
        {
            // Comparing against true leaves Desc_ReviveHyper active exactly when UseHyper is set,
            // so one of the two descriptions is shown and the other hidden.
            bool isUseHypre = true;
            Field field = Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ReviveNotifyPopup);

            // UI 로딩 완료 시점에서 초기화되어야하는 항목들
            field.ReviveNotifyPopup.Control.Enable(false);

            // The control stays disabled after loading; each loaded popup gets new Confirm and
            // Cancel handler instances.
            field.ReviveNotifyPopup.Control.Confirm.Handler = new NReviveNotifyPopup.Confirm();
            field.ReviveNotifyPopup.Control.Cancel.Handler = new NReviveNotifyPopup.Cancel();

            field.ReviveNotifyPopup.Control.Desc_Revive.gameObject.SetActive(!field.ReviveNotifyPopup.UseHyper);
            field.ReviveNotifyPopup.Control.Desc_ReviveHyper.gameObject.SetActive(isUseHypre == field.ReviveNotifyPopup.UseHyper);
        }
    }
}
