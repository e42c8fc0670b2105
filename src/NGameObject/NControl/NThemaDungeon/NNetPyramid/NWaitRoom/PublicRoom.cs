/*
 * Shows a countdown on a public waiting room, driven by the server clock. SetCountDown turns a
 * number of seconds into an absolute endTime and shows the starting number at once. Update then
 * recomputes the remaining whole seconds from endTime on each frame, so endTime is the state both
 * methods share. The button and object fields are only held here for other code to wire up.
 */
namespace NGameObject
{
    using System;
    using UIBase;
    using UIBase.NComponent;
    using UIBase.NObject.NList;
    using UnityEngine;

    namespace NControl
    {
        namespace NThemaDungeon
        {
            namespace NNetPyramid {
                namespace NWaitRoom {
                    /// <summary>
                    /// Public waiting room with a start countdown based on the server clock.
                    /// </summary>
                    public class PublicRoom : MonoBehaviour
                    {
                        public GameObject MasterObject;
                        public CUIButton BtnExtend;
                        public CUIButton BtnInvite;
                        public CUIButton BtnStart;
                        public CUIButton BtnMasterExit;
                        public CUIButton BtnMasterEyeItem;
                        public CUIButton BtnMasterAutoHunt;

                        public GameObject EntryObject;
                        public CUIButton BtnEntryExit;
                        public CUIButton BtnEntryEyeItem;
                        public CUIButton BtnEntryAutoHunt;

                        public CUIText TextBtnSecond;

                        public CUIText TextSecond;

                        /// <summary>
                        /// Holds the last number shown. Update overwrites it from endTime rather
                        /// than counting it down.
                        /// </summary>
                        private Int32 countDown;

                        /// <summary>
                        /// Public, so anything that writes it changes what Update shows without
                        /// going through SetCountDown.
                        /// </summary>
                        public DateTime endTime = DateTime.MinValue;

                        /// <summary>
                        /// Stores an absolute end time so the display stays correct when frames are
                        /// skipped.
                        /// </summary>
                        public void SetCountDown(Int32 countDown)
                        {
                            this.countDown = countDown;

                            DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                            // At time t, a countDown of 30 gives endTime t+30 s. Zero or a
                            // negative value puts endTime at or before now, so the next Update
                            // shows "0".
                            endTime = localTime.AddSeconds(countDown);

                            this.TextSecond.SetText(this.countDown.ToString(), false);
                        }

                        /// <summary>
                        /// Before SetCountDown, endTime is MinValue, so "0" is shown. The cast
                        /// truncates, so 4.7 s left shows 4.
                        /// </summary>
                        public void Update()
                        {
                            DateTime localTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                            // Because the test is >=, the subtraction below always gives a
                            // positive gap.
                            if (localTime >= this.endTime)
                            {
                                this.TextSecond.SetText("0", false);
                                return;
                            }
                            TimeSpan gap = this.endTime - localTime;
                            // A gap under one second casts to 0, so "0" appears up to a second
                            // before endTime.
                            countDown = (Int32)gap.TotalSeconds;
                            this.TextSecond.SetText(this.countDown.ToString(), false);
                        }
                    }
                }
            }
        }
    }
}
