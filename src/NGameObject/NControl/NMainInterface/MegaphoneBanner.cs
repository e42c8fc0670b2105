/*
 * Shows a banner with up to four message lines, a name and attached effect objects. SetMessageList
 * fills the four texts and SetEnable toggles the object. Clear tears the banner down: it empties
 * texts and data, destroys the creature and attached objects, and disables it. LateUpdate shifts
 * the close button once, by how far the first attached effect sprite's width differs from 225.
 * Clear resets that position and flag so the next banner is measured again.
 */
using System;
using System.Collections.Generic;


using NGameObject.NObject;
using NGameObject.NObject.NField.NEffect;


using ClientLogic.Table.NFlyweight.NItem;

using ClientLogic.Table.NFlyweight.NLanguage;

using UIBase.NComponent;

namespace NGameObject.NControl.NMainInterface
{
    public class MegaphoneBanner : UnityEngine.MonoBehaviour
    {
        public CUIText FirstInputText;
        public CUIText SecondInputText;
        public CUIText ThirdInputText;
        public CUIText FourthInputText;

        public CUIButton CloseButton;

        public UnityEngine.GameObject BannerAttachPoint;

        public TweenPosition  AppearAnimation;
        public TweenPosition  WalkOutAnimation;

        public UnityEngine.GameObject InfoObject;
        public CUIText Name;

        public UnityEngine.GameObject AttachPoint;
        public UISprite AttachBackground;

        public List<NGameObject.NObject.NField.NEffect.AttachPoint> AttachList = new List<NGameObject.NObject.NField.NEffect.AttachPoint> ();

        public NGameObject.NObject.Creature Creature;

        public List<string> desc = new List<string> ();

        /// <summary>
        /// SetMessageList reads this many entries from its input but fills four fixed text slots
        /// from indexes 0 to 3, so it has to be at least 4.
        /// </summary>
        public int maxMessageCount = 4;

        public List<string> MessageList
        {
            get;
            set;
        }

        public int  ItemIndex
        {
           get;
           set;
        }

        public ulong AppearTime
        {
            get;
            set;
        }

        public ulong WalkOutTime
        {
            get;
            set;
        }

        public ulong PlayTime
        {
            get;
            set;
        }

        public string   CharName
        {
            get;
            set;
        }

        public Logic.NConfig.UserView.Info Info
        {
            get;
            set;
        }

        private bool isPositioning = false;
        private bool isEnable = false;

        public bool IsEnable
        {
            get
            {
                return isEnable;
            }
        }

        /// <summary>
        /// The input needs at least maxMessageCount entries, and a null or empty line becomes a
        /// single space. The lines are only copied into the texts, not stored in MessageList.
        /// </summary>
        public void SetMessageList(List<string> messageList)
        {
            List<string> temp = new List<string> ();
            for (int i = 0; i < maxMessageCount; i++) 
            {
                if (string.IsNullOrEmpty (messageList [i]))
                {
                    temp.Add (" ");
                }
                else 
                {
                    temp.Add (messageList [i]);
                }
            }
            FirstInputText.SetText (temp [0]);
            SecondInputText.SetText (temp [1]);
            ThirdInputText.SetText (temp [2]);
            FourthInputText.SetText (temp [3]);
        }

        public void SetEnable(bool enable)
        {
            gameObject.SetActive(enable);
            isEnable = enable;
        }

        public void Clear()
        {
            // Does nothing while disabled, so a banner is torn down at most once per enable.
            if (!isEnable)
            {
                return;
            }

            FirstInputText.SetText(string.Empty);
            SecondInputText.SetText(string.Empty);
            ThirdInputText.SetText(string.Empty);
            FourthInputText.SetText(string.Empty);

            Name.SetText(string.Empty);

            Info = null;

            desc.Clear();

            // MessageList must have been assigned before Clear, since it is cleared rather than
            // replaced.
            this.MessageList.Clear();

            this.ItemIndex = 0;

            this.AppearTime = 0;
            this.WalkOutTime = 0;
            this.PlayTime = 0;
            this.CharName = string.Empty;

            // isPositioning and the close button x of -30 are reset together; -30 is the base that
            // LateUpdate shifts from.
            this.isPositioning = false;

            //X버튼 초기화
            CloseButton.transform.localPosition = new UnityEngine.Vector3(-30, CloseButton.transform.localPosition.y, CloseButton.transform.localPosition.z);
            UnityEngine.Object.Destroy(Creature.GameObject);

            foreach (var iter in this.AttachList)
            {
                UnityEngine.Object.Destroy(iter.GameObject);
            }

            SetEnable(false);
        }

        public void LateUpdate()
        {
            // Runs until one adjustment is made. Every path through the loop returns on the first
            // entry, so only the first attached object counts, and a missing animation or sprite
            // retries next frame.
            if (isPositioning)
                return;
            
            foreach (var iter in this.AttachList)
            {
                if (iter.Visual.Anim == null)
                    return;
            
                if (null == iter.Visual.Anim.Sprite)
                    return;
            
                int BannerWidth = 225; 

                float temp = iter.Visual.Anim.Sprite.width;

                // The button moves left by the sprite's excess over 225: width 300 gives offset
                // 75, taking x from -30 to -105, while width 200 moves it right to -5.
                float offsetX = temp - BannerWidth;

                this.CloseButton.transform.localPosition = new UnityEngine.Vector3(this.CloseButton.transform.localPosition.x - offsetX, this.CloseButton.transform.localPosition.y, this.CloseButton.transform.localPosition.z);
                isPositioning = true;
                return;
            }
        }
    }
}
