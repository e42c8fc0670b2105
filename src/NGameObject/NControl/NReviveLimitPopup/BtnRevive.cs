/*
 * A revive button for the revive limit popup that shows either a remaining revive count or an item
 * count. It keeps the button's handler in step with how many revive items the player holds.
 * ShowReviveCount and ShowCash switch between the two displays. LateUpdate then polls every frame
 * and picks the revive item from the thema dungeon's quest dungeon entry when the popup's world
 * type is "ThemaDungeon", and from the user's elite entry otherwise. When the held count differs
 * from the displayed text, it builds a new handler and writes the new count.
 */
using Logic;

using NGameObject;

using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NHandler.NControl.NReviveLimitPopup;
using UIBase.NComponent;
using UnityEngine;
using NGameProcess.NField.NHandler.NControl;

namespace NGameObject.NControl.NReviveLimitPopup
{
    public class BtnRevive: MonoBehaviour
    {
        public enum EType
        {
            ReviveCount,
            Cash,
        }

        public CUIButton btnRevive;
        public CUIText textCountValue;
        public CUIText textCashValue;
        public GameObject labelRemain;
        public GameObject textCount;
        public GameObject textCash;
        /// <summary>
        /// Makes LateUpdate count HyperReviveItemCode instead of reviveItemCode.
        /// </summary>
        public bool isHyper
        {
            set;
            get;
        }


        /// <summary>
        /// Records which display was chosen last. ShowReviveCount and ShowCash set it.
        /// </summary>
        public EType eType
        {
            get;
            set;
        }

        public void ShowReviveCount(int nReviveCount)
        {
            eType = EType.ReviveCount;
            // LateUpdate compares its item count against this text. After this reset, a held count
            // of 0 matches and builds no handler, while any other count rebuilds the handler and
            // overwrites the text.
            textCashValue.SetText("0");
            textCash.SetActive(false);
            labelRemain.SetActive(true);
            textCount.SetActive(true);
            textCountValue.SetText(nReviveCount.ToString());
        }

        public void ShowCash(long llReviveCount, string ItemIcon, string itemName = "Crystal")
        {
            eType = EType.Cash;

            textCash.SetActive(true);
            // This is the same text LateUpdate compares against. The handler is rebuilt only on a
            // frame where the held item count differs from llReviveCount.
            textCashValue.SetText(llReviveCount.ToString());

            labelRemain.SetActive(false);
            textCountValue.SetText("0");
            textCount.SetActive(false);
            
        }

        void LateUpdate()
        {
            // These are looked up every frame, so the field, its PC and the revive limit popup
            // must exist while this component is active.
            Field field = NObject.Static.Instance.Field;
            Logic.NFeature.IAgent logicAgent = field.PC.LogicAgent;
            Logic.NFeature.User user = Logic.Static.Entity.User;

			// The world type must match "ThemaDungeon" exactly. Any other value goes to the elite
			// branch.
			if(field.ReviveLimitPopup.WorldType.Equals("ThemaDungeon"))
			{
				if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon != null && Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight != null)
				{
					var flyweight = Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight;
					if (flyweight == null) { return; }

					var cashReviveCode = flyweight.CashReviveCode.Flyweight;
					if (cashReviveCode == null) { return; }
					if (cashReviveCode.reviveItemCode == null) { return; }
					// Only item-type cash revive entries with an item code drive the count. In any
					// other case the button and text are left unchanged.
					if (cashReviveCode.eType != Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item) { return; }

					var list = new System.Collections.Generic.List<Logic.NFeature.NProperty.Bag.Sort>();
					var itemCount = 0;

					if (this.isHyper)
					{
						itemCount = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(cashReviveCode.HyperReviveItemCode);
					}
					else
					{
						itemCount = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(cashReviveCode.reviveItemCode);
					}


					// The displayed text acts as a change detector, and the handler is rebuilt
					// only when the count changes. Example: text "2" with 2 items held returns at
					// once. After one is used, a handler is built with true and the text becomes
					// "1". At 0 a handler is built with false. Toggling isHyper alone rebuilds
					// nothing unless the counted number also differs.
					var cashValue = this.textCashValue.Label.text;
					if (itemCount.ToString() == cashValue)
					{
						return;
					}

					if (itemCount > 0)
					{
						this.btnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BtnRevive(true, this.isHyper);
					}
					else
					{
						this.btnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BtnRevive(false, this.isHyper);
					}
					this.textCashValue.SetText(itemCount.ToString());
					
				}
			}
			else
			{
				// 강제 부활 정보 
				Logic.NTable.NFlyweight.NWorld.Elite.Flyweight eliteInfo = user.Property.Elite.GetEliteFlyweight();

				// If the user has no elite entry, the popup is left unchanged for that frame.
				if (eliteInfo == null)
				{
					return;
				}

				//부활티켓 사용 
				var cashReviveCode = eliteInfo.CashReviveCode.Flyweight;

				if (cashReviveCode == null) { return; }
				if (cashReviveCode.reviveItemCode == null) { return; }
				if (cashReviveCode.eType != Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item) { return; }

				var list = new System.Collections.Generic.List<Logic.NFeature.NProperty.Bag.Sort>();
				var itemCount = 0;

				if (isHyper)
					itemCount = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(cashReviveCode.HyperReviveItemCode);
				else
					itemCount = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(cashReviveCode.reviveItemCode);

				var cashValue = textCashValue.Label.text;
				// This uses the same change detection as the thema dungeon branch, so the handler
				// and text are only touched on frames where the count changes.
				if (itemCount.ToString() == cashValue)
				{
					return;
				}

				if (itemCount > 0)
				{
					this.btnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BtnRevive(true, isHyper);
				}
				else
				{
					this.btnRevive.Handler = new NGameProcess.NField.NHandler.NControl.NReviveLimitPopup.BtnRevive(false, isHyper);
				}

				textCashValue.SetText(itemCount.ToString());

			}
        }
    }
}
