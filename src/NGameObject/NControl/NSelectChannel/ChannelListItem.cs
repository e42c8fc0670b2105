/*
 * A channel list row whose look SetType chooses among empty, normal and full.
 */
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;

namespace NGameObject.NControl.NSelectChannel
{
    public class ChannelListItem : ListItem
    {
        public GameObject ConnectingMark;
        public GameObject EmptySet;
        public GameObject ActiveSet;
        public CUIText ChannelNumber;
        public GameObject FullBox;
        public GameObject SelectBox;

        /// <summary>
        /// EmptySet, ActiveSet and FullBox are hidden first, and Full reuses the normal active set
        /// with FullBox shown on top. ConnectingMark and SelectBox are not touched, so their state
        /// carries over a type change.
        /// </summary>
        public void SetType(EType type)
        {
            this.EmptySet.SetActive(false);
            this.ActiveSet.SetActive(false);
            this.FullBox.SetActive(false);
            switch (type)
            {
                case EType.Empty:
                    this.EmptySet.SetActive(true);
                    break;
                case EType.Normal:
                    this.ActiveSet.SetActive(true);
                    break;
                case EType.Full:
                    this.ActiveSet.SetActive(true);
                    this.FullBox.SetActive(true);
                    break;
            }
        }

        public enum EType
        {
            Empty,
            Normal,
            Full
        }
    }
}
