/*
 * Fills a revive popup with the revive options the player has and what they cost. Open reactivates
 * both revive buttons, marks one as hyper and shows how many buff freezer items the bag holds. It
 * then reads the revive table from the quest dungeon when the field popup's WorldType is
 * "ThemaDungeon", or from the user's elite data otherwise. A crystal-priced revive shows a cost
 * looked up by revive count. An item-priced revive shows how many revive and hyper revive items
 * the bag holds. Close unloads the popup through the loader, and Start and LateUpdate hide
 * VisibleSet while the field's CristalShop reference is set.
 */
using CashRevive = Logic.NTable.NFlyweight.NShop.CashRevive;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl;
using NGameObject.NControl.NReviveLimitPopup;
using NGameObject.NObject.NField;
using UIBase.NComponent;
using UnityEngine;
using ClientLogic;
using Logic;
using NGameProcess.NField.NFunction;
using ClientLogic.Table.NFlyweight.NItem;
using static Logic.NFeature.NProperty.Bag;
using ClientLogic.Table.NFlyweight.NLanguage;

namespace NGameObject.NControl
{
    public class ReviveLimitPopup : IControl
    {
        #region Member/Nested

		/// <summary>
		/// Open sets isHyper to false on this button and to true on BtnReviveHyper each time it
		/// runs.
		/// </summary>
		public BtnRevive BtnRevive = null;
		public BtnRevive BtnReviveHyper = null;
		public CUIButton BtnGiveup = null;
		/// <summary>
		/// Start and LateUpdate hide this whenever the field's CristalShop is set, and LateUpdate
		/// shows it again once CristalShop is null.
		/// </summary>
		public GameObject VisibleSet = null;
		/// <summary>
		/// Shows the bag's buff freezer stack count, or 0 when none is held.
		/// </summary>
		public CUIText TextBuffFreezerItemCount = null;
        public CUIButton BuffFreezerItemUseButton = null;
        public GameObject CheckIconObject = null;
        #endregion
        #region Method

		/// <summary>
		/// Registers the whole control on StackControl, unlike several popups here that push a
		/// single button onto StackBackButton.
		/// </summary>
		public override void SetBackButton() 
		{
			StackControl.Push(this);
		}

		public void Open()
		{
			Enable(false);

			// Both buttons are reactivated first because the cost-0 and missing-data paths below
			// set them inactive, and that state would otherwise carry over into the next Open.
			BtnRevive.gameObject.SetActive(true);
			BtnReviveHyper.gameObject.SetActive(true);

			BtnRevive.isHyper = false;
			BtnReviveHyper.isHyper = true;

			// Stays 0 when the buff freezer flyweight is null or the bag's SortTree has no entry
			// for it.
			int BuffFreezerStackCount = 0;
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight BuffFreezer = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BuffFreezerBinaryFlyweight;
			if (BuffFreezer != null)
			{
				Sort sort;
				if(Logic.Static.Entity.User.Bag.SortTree.TryGetValue(BuffFreezer,out sort) == true)
				{
					BuffFreezerStackCount = sort.StackCount;
				}
			}

			TextBuffFreezerItemCount.SetText(BuffFreezerStackCount);

			int targetForRevive = 0;
            Field field = NGameObject.NObject.Static.Instance.Field;

			if (targetForRevive == 0)
			{
				//quest dungeon
				if (field.ReviveLimitPopup.WorldType.Equals("ThemaDungeon"))
				{
                    //check if quest dungeon flyweight is error...
                    if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon != null
                        && Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight != null)
                    {
                        Logic.NFeature.User user = Logic.Static.Entity.User;
                        // In the ThemaDungeon branch the cost lookup always uses revive count 1,
                        // so every Open reads the same cost entry; any other WorldType goes to the
                        // elite branch below.
                        int reviveCount = 1;

                        Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.Flyweight questDungeon = Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight;

                        if (questDungeon == null)
                        {
                            BtnRevive.gameObject.SetActive(false);
                            BtnReviveHyper.gameObject.SetActive(false);
                            // Returning here also skips the SetFont call at the end of Open.
                            return;
                        }

                        CashRevive.Flyweight reviveItem = questDungeon.CashReviveCode.Flyweight;

                        string itemName = string.Empty;

                        int lastCost = 0;
                        if (reviveItem.eType == CashRevive.Flyweight.EType.Cristal)
                        {
                            // LastCost is the fallback price: if Tree has entries for counts 1 and
                            // 2 and the count is 3, lastCost stays at LastCost.
                            lastCost = reviveItem.LastCost;

                            bool containsCost = reviveItem.Tree.ContainsKey(reviveCount);

                            if (containsCost == true)
                            {
                                reviveItem.Tree.TryGetValue(reviveCount, out lastCost);
                            }

                            // A cost of 0 hides both buttons; otherwise both buttons are filled.
                            if (lastCost == 0)
                            {
                                BtnRevive.gameObject.SetActive(false);
                                BtnReviveHyper.gameObject.SetActive(false);
                            }
                            else
                            {
                                // The hyper button gets a count of 0 with the fixed label
                                // "Crystal", while the normal button shows the looked-up cost.
                                BtnReviveHyper.ShowCash(0, reviveItem.ItemIcon.Value, "Crystal");
                                BtnRevive.ShowCash(lastCost, reviveItem.ItemIcon.Value, itemName);
                            }
                        }
                        else if (reviveItem.eType == CashRevive.Flyweight.EType.Item)
                        {
                            // The display name comes from the client item flyweight paired with
                            // the revive item code, through its language key.
                            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemBinary = reviveItem.reviveItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                            itemName = Language.Static.Instance.GetMessage(itemBinary.Language);

                            Sort sort = null;

                            // A missing bag entry for the revive item shows a count of 0 instead
                            // of hiding the button.
                            if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(reviveItem.reviveItemCode, out sort) == false)
                            {
                                BtnRevive.ShowCash(0, reviveItem.ItemIcon.Value, itemName);
                            }
                            else
                            {
                                BtnRevive.ShowCash(sort.StackCount, reviveItem.ItemIcon.Value, itemName);
                            }

                            sort = null;

                            // Without a hyper revive item code, the hyper button shows 0 with the
                            // normal revive item's name, because itemName still holds it.
                            if (reviveItem.HyperReviveItemCode != null)
                            {
                                itemBinary = reviveItem.HyperReviveItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                                itemName = Language.Static.Instance.GetMessage(itemBinary.Language);

                                if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(reviveItem.HyperReviveItemCode, out sort) == false)
                                {
                                    // Both item buttons use the revive entry's ItemIcon, so the
                                    // hyper button shows the same icon as the normal one.
                                    BtnReviveHyper.ShowCash(0, reviveItem.ItemIcon.Value, itemName);
                                }
                                else {
                                    BtnReviveHyper.ShowCash(sort.StackCount, reviveItem.ItemIcon.Value, itemName);
                                }
                            }
                            else
                            {
                                BtnReviveHyper.ShowCash(0, reviveItem.ItemIcon.Value, itemName);
                            }

                        }
                    }
				}
				else
				{ 
                    //elite
                    Logic.NFeature.User user = Logic.Static.Entity.User;

                    // Here the revive count comes from the user's elite property. With crystal
                    // pricing, a count of 2 reads Tree[2], so later revives can cost differently.
                    int reviveCount = user.Property.Elite.GetCashReviveCount();	//user property elite revive count

                    Logic.NTable.NFlyweight.NWorld.Elite.Flyweight elite = user.Property.Elite.GetEliteFlyweight();

					// Same early exit as the quest dungeon branch: a missing elite flyweight hides
					// both buttons and skips SetFont.
					if (elite == null)
					{
						BtnRevive.gameObject.SetActive(false);
						BtnReviveHyper.gameObject.SetActive(false);
						return;
					}

					CashRevive.Flyweight reviveItem = elite.CashReviveCode.Flyweight;

					string itemName = string.Empty;

					int lastCost = 0;
					// The crystal and item handling below matches the quest dungeon branch, only
					// with the elite revive count.
					if (reviveItem.eType == CashRevive.Flyweight.EType.Cristal)
					{
						lastCost = reviveItem.LastCost;

						bool containsCost = reviveItem.Tree.ContainsKey(reviveCount);

						if (containsCost == true)
						{
							reviveItem.Tree.TryGetValue(reviveCount, out lastCost);
						}

						if (lastCost == 0)
						{
							BtnRevive.gameObject.SetActive(false);
							BtnReviveHyper.gameObject.SetActive(false);
						}
						else
						{
							BtnReviveHyper.ShowCash(0, reviveItem.ItemIcon.Value, "Crystal");
							BtnRevive.ShowCash(lastCost, reviveItem.ItemIcon.Value, itemName);
						}
					}
					else if (reviveItem.eType == CashRevive.Flyweight.EType.Item)
					{
						ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemBinary = reviveItem.reviveItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
						itemName = Language.Static.Instance.GetMessage(itemBinary.Language);

						Sort sort = null;

						if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(reviveItem.reviveItemCode, out sort) == false)
						{
							BtnRevive.ShowCash(0, reviveItem.ItemIcon.Value, itemName);
						}
						else
						{
							BtnRevive.ShowCash(sort.StackCount, reviveItem.ItemIcon.Value, itemName);
						}

						sort = null;

						if (reviveItem.HyperReviveItemCode != null)
						{
							itemBinary = reviveItem.HyperReviveItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
							itemName = Language.Static.Instance.GetMessage(itemBinary.Language);

							if (Logic.Static.Entity.User.Bag.SortTree.TryGetValue(reviveItem.HyperReviveItemCode, out sort) == false)
							{
								BtnReviveHyper.ShowCash(0, reviveItem.ItemIcon.Value, itemName);
							}
							else {
								BtnReviveHyper.ShowCash(sort.StackCount, reviveItem.ItemIcon.Value, itemName);
							}
						}
						else
						{
							BtnReviveHyper.ShowCash(0, reviveItem.ItemIcon.Value, itemName);
						}

					}
				}
			}
			else
			{
				BtnRevive.ShowReviveCount(targetForRevive);
			}

			// Fonts are applied to the control held by the field's ReviveLimitPopup entry after
			// all texts have been set.
			NGameProcess.NField.NHandler.NControl.Common.SetFont(field.ReviveLimitPopup.Control);
		}

        public void Close()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.ReviveLimitPopup>.Unload(field.ReviveLimitPopup);
			field.ReviveLimitPopup = null;
		}
        #endregion

        #region Unit Life Cycle
        /// <summary>
        /// Start only hides VisibleSet; LateUpdate then re-checks CristalShop every frame and shows
        /// VisibleSet again once the shop reference is null.
        /// </summary>
        public void Start()
		{
			if (NGameObject.NObject.Static.Instance.Field.CristalShop != null)
			{
				VisibleSet.SetActive(false);
			}
		}

		public void LateUpdate()
		{
			if (NGameObject.NObject.Static.Instance.Field.CristalShop != null)
			{
				VisibleSet.SetActive(false);
			}
			else
			{
				VisibleSet.SetActive(true);
			}
		}
		#endregion
    }
}
