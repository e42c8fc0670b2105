/*
 * Swaps the party tab caption between the no-party pair and the party pair; each method shows both
 * objects of one pair, basic and active, and hides both objects of the other.
 */
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class PartyTabText : MonoBehaviour
    {
        public GameObject NoPartyTextBasic;
        public GameObject NoPartyTextActive;
        public GameObject PartyTextBasic;
        public GameObject PartyTextActive;

        public void SetNoPartyText()
        {
            NoPartyTextBasic.SetActive(true);
            NoPartyTextActive.SetActive(true);
            PartyTextBasic.SetActive(false);
            PartyTextActive.SetActive(false);
        }

        public void SetPartyText()
        {
            NoPartyTextBasic.SetActive(false);
            NoPartyTextActive.SetActive(false);
            PartyTextBasic.SetActive(true);
            PartyTextActive.SetActive(true);
        }

    }
}
