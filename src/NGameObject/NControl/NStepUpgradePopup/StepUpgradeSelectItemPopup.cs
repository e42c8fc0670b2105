using Logic.NFeature;
using NGameProcess.NField.NHandler.NControl.NStepUpgradePopup;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UnityEngine;

namespace NGameObject.NControl.NStepUpgradePopup
{
    /// <summary>
    /// Lists the equipment that can still be upgraded, equipped items first and then the bag.
    /// </summary>
    public class StepUpgradeSelectItemPopup : MonoBehaviour
    {
        public CUIButton CloseButton;
        public CUIListNew List;
        public CUIText DescEmpty;

        /// <summary>
        /// The target slot passed by ref is not read; the list offers the candidates to choose it.
        /// </summary>
        public void SetPopup(ref Item item)
        {
            this.List.RemoveAll();
            foreach (var pair in Logic.Static.Entity.User.Property.Suit.SlotTree)
            {
                Add(pair.Value.Item);
            }
            foreach (var pair in Logic.Static.Entity.User.Bag.ItemTree)
            {
                Add(pair.Value);
            }
            this.List.Sort();

            this.DescEmpty.gameObject.SetActive(0 == this.List.Count);
            this.CloseButton.Handler = new Close();
            StackBackButton.Push(this.CloseButton);
        }

        /// <summary>
        /// Equipment with upgrade data below its maximum level.
        /// </summary>
        private void Add(Item candidate)
        {
            if (null == candidate || null == candidate.Equip)
                return;
            if (candidate.Base.Flyweight.Equip.Upgrade.Null)
                return;
            if (candidate.Equip.Count >= candidate.Base.Flyweight.Equip.Upgrade.MaxLevel)
                return;

            var row = this.List.Add(new ListItem(), false) as StepUpgradeListItem;
            row.SetItem(candidate);
        }
    }
}
