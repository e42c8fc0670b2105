/*
 * One handler class serves four buttons of the expedition ticket-use flow, chosen by the EBtnType
 * given to the constructor. Create and QuickEnter activate the ticket-use popup and open it in the
 * matching call mode, and Cancel deactivates and closes it. Confirm reads CallType, which is set
 * separately through setCallType, and sends either the create or the quick-enter request for the
 * dungeon and mode selected in the info popup. Both requests share the user's enterSend flag with
 * BtnCreate and BtnQuickEnter, so nothing is sent while that flag is set.
 */
namespace NGameProcess.NField.NHandler.NControl.NExpedition
{
    using Logic.NFeature.NProperty;
    using Logic.NPerform.NGame.NExpedition;
    using static Logic.Static;
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NControl.NExpedition;
    using System;

    public class BtnTicket : IHandler
    {
        /// <summary>
        /// Fixed at construction; it selects which branch OnUp runs.
        /// </summary>
        private EBtnType BtnType;
        /// <summary>
        /// Read only by the Confirm branch. It starts as None and changes only through setCallType,
        /// and with None a Confirm press matches neither branch and sends nothing.
        /// </summary>
        private ECallType CallType;

        public BtnTicket(EBtnType type)
        {
            this.BtnType = type;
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
            switch (this.BtnType)
            {
                case EBtnType.Create:
                {
                    global::NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                    global::NGameObject.NControl.Expedition control = field.Expedition.Control;
                    // The control and its info popup are both null-checked, so a press while the
                    // expedition UI is not loaded does nothing.
                    if (control != null)
                    {
                        global::NGameObject.NControl.NExpedition.InfoPopup infoPopup = control.InfoPopup;
                        if (infoPopup != null)
                        {
                            // The popup object is activated before Open is called with the create
                            // mode.
                            infoPopup.TicketUsePopup.SetActive(true);
                            infoPopup.UsePopup.Open(global::NGameObject.NControl.NExpedition.TicketUsePopup.ECallType.Create);
                        }
                    }
                    break;
                }
                case EBtnType.QuickEnter:
                {
                    global::NGameObject.NObject.Field field2 = NGameObject.NObject.Static.Instance.Field;
                    global::NGameObject.NControl.Expedition expedition2 = field2.Expedition.Control;
                    if (expedition2 != null)
                    {
                        global::NGameObject.NControl.NExpedition.InfoPopup popup2 = expedition2.InfoPopup;
                        if (popup2 != null)
                        {
                            popup2.TicketUsePopup.SetActive(true);
                            popup2.UsePopup.Open(global::NGameObject.NControl.NExpedition.TicketUsePopup.ECallType.QuickEnter);
                        }
                    }
                    break;
                }
                case EBtnType.Cancel:
                {
                    global::NGameObject.NObject.Field field3 = NGameObject.NObject.Static.Instance.Field;
                    global::NGameObject.NControl.Expedition expedition3 = field3.Expedition.Control;
                    if (expedition3 != null)
                    {
                        global::NGameObject.NControl.NExpedition.InfoPopup popup3 = expedition3.InfoPopup;
                        if (popup3 != null)
                        {
                            // Cancel reverses the open steps: it deactivates the object, then
                            // closes the use popup.
                            popup3.TicketUsePopup.SetActive(false);
                            popup3.UsePopup.Close();
                        }
                    }
                    break;
                }
                case EBtnType.Confirm:
                    if (this.CallType == ECallType.Create)
                    {
                        global::Logic.NFeature.NProperty.Expedition expedition4 = Entity.User.Expedition;
                        // The flag is set before the request, as in BtnCreate, so a second confirm
                        // while it is set sends nothing.
                        if (!expedition4.enterSend)
                        {
                            expedition4.enterSend = true;
                            NGameObject.NControl.Expedition expedition5 = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
                            global::NGameObject.NControl.NExpedition.DungeonInfo info2 = expedition5.InfoPopup.GetListItem(expedition5.InfoPopup.SelectIndex);
                            int index = info2.ExpeditionFlyweight.Index;
                            int selectModeIndex = expedition5.InfoPopup.SelectModeIndex;
                            QA_Create.Send(index, selectModeIndex);
                        }
                    }
                    else if (this.CallType == ECallType.QuickEnter)
                    {
                        global::Logic.NFeature.NProperty.Expedition expedition6 = Entity.User.Expedition;
                        if (!expedition6.enterSend)
                        {
                            expedition6.enterSend = true;
                            NGameObject.NControl.Expedition expedition7 = NGameObject.NObject.Static.Instance.Field.Expedition.Control;
                            global::NGameObject.NControl.NExpedition.DungeonInfo info3 = expedition7.InfoPopup.GetListItem(expedition7.InfoPopup.SelectIndex);
                            int indexQE = info3.ExpeditionFlyweight.Index;
                            int modeQE = expedition7.InfoPopup.SelectModeIndex;
                            // Uses the same arguments as BtnQuickEnter: the flyweight table index,
                            // the selected mode index and true.
                            QA_QuickEnter.Send(indexQE, modeQE, true);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// This must be called before a Confirm press for that press to send anything, and the
        /// value persists across later presses.
        /// </summary>
        public void setCallType(ECallType type)
        {
            this.CallType = type;
        }

        /// <summary>
        /// Identifies which button this instance handles.
        /// </summary>
        public enum EBtnType
        {
            Create,
            QuickEnter,
            Cancel,
            Confirm
        }

        /// <summary>
        /// Identifies which request a Confirm press sends. The popup's own TicketUsePopup.ECallType
        /// is a separate type used when opening it.
        /// </summary>
        public enum ECallType
        {
            None,
            Create,
            QuickEnter
        }
    }
}
