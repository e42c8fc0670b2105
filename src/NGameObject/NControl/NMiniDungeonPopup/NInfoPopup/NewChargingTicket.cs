/*
 * Shows one ticket slot as filled or empty by hiding or showing its TicketOff overlay.
 */
using UnityEngine;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewChargingTicket : MonoBehaviour
    {
        public UISprite TicketOff;

        /// <summary>
        /// The mapping is inverted: on=true hides the overlay and on=false shows it.
        /// </summary>
        public void TicketOnOff(bool on)
        {
            if (on)
            {
                TicketOff.gameObject.SetActive(false);
            }
            else
            {
                TicketOff.gameObject.SetActive(true);
            }
        }
    }
}
