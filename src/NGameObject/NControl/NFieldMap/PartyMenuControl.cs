/*
 * Switches the map menu between its normal state and a party view. open hides every object in
 * OffMenu and shows the party group with the request toggle set to off. close shows OffMenu again
 * and hides the party group. RequestButton flips the toggle between its on and off objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class PartyMenuControl : MonoBehaviour
    {
        public GameObject PartyGroup;

        public GameObject PartyRequestOn;
        public GameObject PartyRequestOff;

        public List<GameObject> OffMenu = new List<GameObject>();

        public void open()
        {
            for (int i = 0; i < this.OffMenu.Count; i++)
            {
                this.OffMenu[i].SetActive(false);
            }

            this.PartyGroup.SetActive(true);
            this.PartyRequestOn.SetActive(false);
            this.PartyRequestOff.SetActive(true);
        }

        public void close()
        {
            for (int i = 0; i < this.OffMenu.Count; i++)
            {
                this.OffMenu[i].SetActive(true);
            }

            // close leaves the request toggle objects as they are; the next open sets them back to
            // off.
            this.PartyGroup.SetActive(false);
        }

        public void RequestButton(bool state)
        {
            if (state == true)
            {
                this.PartyRequestOn.SetActive(true);
                this.PartyRequestOff.SetActive(false);
            }
            else
            {
                this.PartyRequestOn.SetActive(false);
                this.PartyRequestOff.SetActive(true);
            }
        }
    }
}
