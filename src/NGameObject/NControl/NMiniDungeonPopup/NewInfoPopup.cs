/*
 * Root of the mini-dungeon info popup, gathering each sub-panel so it can be reached through one
 * object. One NewNotEnoughPopup instance serves as the cash shortfall prompt and another as the
 * ticket one.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using NGameObject.NControl.NMiniDungeonPopup.NInfoPopup;

namespace NGameObject.NControl.NMiniDungeonPopup
{
    public class NewInfoPopup : MonoBehaviour
    {
        public NewInfo Info;
        public NewPlayTime PlayTime;
        public NewMonsterSet MonsterSet;
        public NewBuffBooster BuffBooster;
        public NewTicket Ticket;
        public NewBuyConfirmPopup BuyConfirmPopup;
        public NewNotEnoughPopup CashNotEnoughPopup;
        public NewNotEnoughPopup TicketNotEnoughPopup;

        public void Update() { }
    }
}
