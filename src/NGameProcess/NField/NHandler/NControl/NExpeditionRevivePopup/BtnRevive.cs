/*
 * Handles the revive button of the expedition revive popup, configured by two constructor flags.
 * With isReviveItem set, it checks the mode's revive cost type: crystal revives need enough
 * account cash, and item revives need enough stacked revive items of the normal kind, or of the
 * hyper kind when useHyper is set. A shortfall shows a system message; otherwise SendPacket is set
 * and the matching revive request is sent with the buff-freezer checkbox state. Without
 * isReviveItem, it loads the revive notify popup once, and the load callback wires that popup's
 * confirm and cancel handlers and shows the description that matches UseHyper.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpeditionRevivePopup
{
    using ClientLogic.Table.NFlyweight.NItem;
    using Logic.NPerform.NGame.NExpedition;
    using Logic.NTable.NDynamic;
    using Logic.NTable.NFlyweight.NShop;
    using static Logic.Static;
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField;
    using NGameProcess.NField.NFunction;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NFunction.NUI;
    using NGameProcess.NField.NHandler.NControl.NReviveNotifyPopup;
    using Swift.Infra;
    using UIBase.NComponent.NList;
    using UIBase.NObject;

    public class BtnRevive : IHandler
    {
        /// <summary>
        /// Chooses between paying for the revive here and opening the notify popup instead.
        /// </summary>
        private bool isReviveItem;
        /// <summary>
        /// Selects the hyper revive item and, in the notify popup, the hyper description.
        /// </summary>
        private bool useHyper;

        public BtnRevive(bool isReviveItem, bool useHyper)
        {
            this.isReviveItem = isReviveItem;
            this.useHyper = useHyper;
        }

        public void OnDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnUp()
        {
            global::NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            global::NGameObject.NControl.ExpeditionRevivePopup control = field.ExpeditionRevivePopup.Control;
            // The checkbox state is passed unchanged to whichever revive request is sent.
            bool checkIconEnable = control.CheckIconObject.activeInHierarchy;
            int playingExpeditionFlyIndex = Entity.User.Expedition.PlayingExpeditionFlyIndex;
            global::Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Tree.TryGetValue(playingExpeditionFlyIndex, out global::Logic.NTable.NDynamic.Expedition expedition);
            int modeIndex = Entity.User.Expedition.ModeIndex;
            expedition.ModeTree.TryGetValue(modeIndex, out global::Logic.NTable.NDynamic.Expedition.ModeData data);
            global::Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType eType = data.CashReviveFlyweight.eType;
            if (this.isReviveItem)
            {
                // Cost is compared against control.ReviveCost in both branches. For example, with
                // ReviveCost 3, cash of 2 shows the lack-of-cash message while 3 sends the
                // request.
                if (eType == global::Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Cristal)
                {
                    global::Logic.NFeature.Account account = Entity.Account;
                    if (account.Cash < control.ReviveCost)
                    {
                        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Revive_LackCash");
                    }
                    else
                    {
                        // SendPacket is set only on the paths that actually send a request.
                        control.SendPacket = true;
                        global::Logic.NPerform.NGame.NExpedition.QA_ReviveCash.Send(checkIconEnable);
                    }
                }
                else if (eType == global::Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item)
                {
                    if (this.useHyper)
                    {
                        global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight hyperReviveItemCode = data.CashReviveFlyweight.HyperReviveItemCode;
                        // A mode with no hyper revive item defined gets the same shortage message
                        // as an insufficient stack.
                        if (hyperReviveItemCode == null)
                        {
                            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Revive_LackReviveScroll");
                        }
                        else
                        {
                            // The stack is counted through GetPeriodItemStackCount; the second
                            // QA_ReviveItem argument is true only on this hyper path.
                            int stackCount = global::NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(hyperReviveItemCode);
                            if (stackCount < control.ReviveCost)
                            {
                                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Revive_LackReviveScroll");
                            }
                            else
                            {
                                control.SendPacket = true;
                                global::Logic.NPerform.NGame.NExpedition.QA_ReviveItem.Send(checkIconEnable, true);
                            }
                        }
                    }
                    else
                    {
                        global::Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight reviveItemCode = data.CashReviveFlyweight.reviveItemCode;
                        if (reviveItemCode == null)
                        {
                            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Revive_LackReviveScroll");
                        }
                        else
                        {
                            // The normal path counts the same way but sends false as the second
                            // argument.
                            int stackCount = global::NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(reviveItemCode);
                            if (stackCount < control.ReviveCost)
                            {
                                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Revive_LackReviveScroll");
                            }
                            else
                            {
                                control.SendPacket = true;
                                global::Logic.NPerform.NGame.NExpedition.QA_ReviveItem.Send(checkIconEnable, false);
                            }
                        }
                    }
                }
            }
            else if (null == field.ReviveNotifyPopup)
            {
                // The null check above keeps a second press from loading another notify popup
                // while one exists.
                field.ReviveNotifyPopup = Loader<global::NGameObject.NObject.NField.NControl.ReviveNotifyPopup>.Load(LoadComplateReviveNotifyUI);
                // The callback reads UseHyper to pick a description, so the value must be set
                // before that callback runs.
                field.ReviveNotifyPopup.UseHyper = this.useHyper;
            }
        }

        /// <summary>
        /// Load callback for the notify popup. It asserts that it received the popup stored on the
        /// field, calls Enable(false) on the control, attaches new Confirm and Cancel handlers, and
        /// shows exactly one of the two descriptions.
        /// </summary>
        private static void LoadComplateReviveNotifyUI(global::NGameObject.NObject.NField.NControl.ReviveNotifyPopup objectControl)
        {
            bool flag2 = true;
            global::NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == field.ReviveNotifyPopup);
            field.ReviveNotifyPopup.Control.Enable(false);
            field.ReviveNotifyPopup.Control.Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NReviveNotifyPopup.Confirm();
            field.ReviveNotifyPopup.Control.Cancel.Handler = new global::NGameProcess.NField.NHandler.NControl.NReviveNotifyPopup.Cancel();
            // flag2 is always true, so Desc_Revive shows when UseHyper is false and
            // Desc_ReviveHyper shows when it is true.
            field.ReviveNotifyPopup.Control.Desc_Revive.gameObject.SetActive(flag2 != field.ReviveNotifyPopup.UseHyper);
            field.ReviveNotifyPopup.Control.Desc_ReviveHyper.gameObject.SetActive(flag2 == field.ReviveNotifyPopup.UseHyper);
        }
    }
}
