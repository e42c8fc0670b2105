/*
 * Holds the ticket panel's widgets: inventory count text, reset-time text, the enter button, a
 * plus indicator and one NewChargingTicket per slot. It also keeps the remaining and inventory
 * ticket counts.
 */
using System.Collections.Generic;

using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewTicket : MonoBehaviour
    {
        public CUIText TextInventoryTicketCount;
        public CUIText TextInitRemainTime;
        public CUIButton BtnEnter;
        public GameObject TextRemainTicketPlusObject;
        public CUIText TextRemainTicketPlus;

        public List<NewChargingTicket> ChargingTicketList;

        [HideInInspector]
        public int RemainTicketCount;
        public int InventoryTicketCount;
    }
}
