/*
 * References for the party panel: the auto-match cancel button, the multi-party info button and a
 * list of member slots. MemberSlot is serializable, so each slot's objects can be assigned in the
 * inspector.
 */
namespace NGameObject.NControl.NMainInterface.NPartyPanel
{
    using System;
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class Party : MonoBehaviour
    {
        public CUIButton AutoMatchCancelButton;
        public List<MemberSlot> MemberList;
        public CUIButton MultiPartyInfoButton;

        [Serializable]
        public class MemberSlot
        {
            public GameObject GameObject;
            public GameObject LeaderMark;
            public CUIText Level;
            public CUIText Name;
            public CUISlider HpSlider;
            public CUIText count;
            public GameObject Exp_On;
            public GameObject Exp_Off;
            public CUIText RestText;

            public ulong CharNo { get; set; }

            /// <summary>
            /// Returns the slot to its empty state: CharNo goes to 0, the texts are blanked, and
            /// the HP slider goes to zero. The experience and leader marks are hidden, and finally
            /// the slot object and its count label are turned off.
            /// </summary>
            public void Initialize()
            {
                this.CharNo = 0L;
                this.Exp_On.SetActive(false);
                this.Exp_Off.SetActive(false);
                this.LeaderMark.SetActive(false);
                this.Level.SetText(string.Empty);
                this.Name.SetText(string.Empty);
                this.count.SetText(string.Empty);
                this.HpSlider.SetValue(0f);
                this.GameObject.SetActive(false);
                this.count.gameObject.SetActive(false);
            }
        }
    }
}
