/*
 * A potion quick slot with active and inactive sets, a count, a cooldown and coloured frame
 * effects. ShowActiveSet and ShowInActiveSet switch between the sets and reset the icon and count.
 * ChangeFrameEffect shows at most one frame effect. Conditions and Offset are inspector-set data
 * that this class does not read.
 */
namespace NGameObject.NControl.NMainInterface
{
    using Logic.NTable.NFlyweight.NItem;
    using NBase.NObject;
    using NGameObject.NControl.NCommon;
    using System.Collections.Generic;
    using UIBase.NComponent;
    using UnityEngine;

    public class PotionSlot : MonoBehaviour
    {
        public List<global::Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace> Conditions;
        public byte Offset;
        public GameObject ActiveSet;
        public GameObject InActiveSet;
        public GameObject RegistIcon;
        public CUISprite Icon;
        public CUIText Count;
        public CUIButton ActiveButton;
        public CUIButton InActiveButton;
        public TweenAlpha RedEffect;
        public TweenAlpha BlueEffect;
        public TweenAlpha RegistEffect;
        public CoolTime CoolTime;

        /// <summary>
        /// Both frames are hidden first. None therefore clears them, Red or Blue leaves exactly one
        /// showing, and a value outside the enum leaves both hidden.
        /// </summary>
        public void ChangeFrameEffect(EFrameEffect effect)
        {
            this.RedEffect.gameObject.SetActive(false);
            this.BlueEffect.gameObject.SetActive(false);
            if (effect != EFrameEffect.None)
            {
                if (effect == EFrameEffect.Red)
                {
                    this.RedEffect.gameObject.SetActive(true);
                    return;
                }
                if (effect == EFrameEffect.Blue)
                {
                    this.BlueEffect.gameObject.SetActive(true);
                }
            }
        }

        public void SetButtonHandler(IHandler activeHandler, IHandler InActiveHandler)
        {
            this.ActiveButton.Handler = activeHandler;
            this.InActiveButton.Handler = InActiveHandler;
        }

        /// <summary>
        /// Example: count 3 shows "3". Zero is shown as "0" rather than hidden.
        /// </summary>
        public void ShowActiveSet(string iconName, int count)
        {
            this.ActiveSet.SetActive(true);
            this.InActiveSet.SetActive(false);
            this.Icon.SetSpriteCustomSize(iconName, 2);
            this.Count.SetText(count.ToString());
        }

        /// <summary>
        /// Same as the counted overload, except the count text is cleared.
        /// </summary>
        public void ShowActiveSet(string iconName)
        {
            this.ActiveSet.SetActive(true);
            this.InActiveSet.SetActive(false);
            this.Icon.SetSpriteCustomSize(iconName, 2);
            this.Count.SetText(string.Empty);
        }

        /// <summary>
        /// Also replaces the icon with the sprite named blank64 and clears the count, whereas
        /// PetSlot's version leaves its icon unchanged.
        /// </summary>
        public void ShowInActiveSet(bool isRegistSlot)
        {
            this.ActiveSet.SetActive(false);
            this.InActiveSet.SetActive(true);
            this.RegistIcon.SetActive(isRegistSlot);
            this.Icon.SetSpriteCustomSize("blank64", 2);
            this.Count.SetText(string.Empty);
        }

        public enum EFrameEffect
        {
            None,
            Red,
            Blue
        }
    }
}
