/*
 * Handles the revive-limit popup's buttons. Giving up leaves any party, sends a respawn request
 * and closes the revive popups and the quest dungeon panel. Reviving pays with crystals or revive
 * items and sends a paid revive request, using theme dungeon or elite messages depending on the
 * popup's world type. Both buttons pass the state of the popup's check icon, which the
 * buff-freezer handler toggles, to the server as the return flag. When items fall short, or the
 * button was built without revive-item use, a notify popup opens instead.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NReviveLimitPopup
{
	public class BtnGiveup : NBase.NObject.IHandler
	{
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void 	OnUp()
		{
			Logic.NFeature.User user = Logic.Static.Entity.User;
			
			if( user.Property.Player.Party != null )
			{
				Logic.NPerform.NGame.NParty.CQ_Leave.Send();
			}
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The check state is read before the popup is unloaded below. The popup must already
			// exist here, because it is dereferenced without a null check.
			var isReturn = field.ReviveLimitPopup.Control.CheckIconObject.activeInHierarchy;
			NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
			// The request carries the walker's terrain index, its absolute x truncated to an int,
			// and the base direction.
			Logic.NPerform.NGame.NWorld.CQ_Respawn.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x , agent.ActionNew.BaseDirection, isReturn);
			
			if (field.RevivePopup != null)
			{
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.RevivePopup>.Unload(field.RevivePopup);
				field.RevivePopup = null;
			}

			if (field.ReviveLimitPopup != null)
			{
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ReviveLimitPopup>.Unload(field.ReviveLimitPopup);
				field.ReviveLimitPopup = null;
			}

			// Once both popups are gone, the main UI is changed with false and any open quest
			// dungeon panel is closed.
			NFunction.NUI.MainInterface.ChangeMainUI(false);
			
			if (field.QuestDungeonPanel != null)
			{
				NFunction.NThemaDungeon.NQuestDungeon.Panel.Close();
			}
		}
	}
	public class BtnRevive : NBase.NObject.IHandler
	{
		/// <summary>
		/// Whether this button may spend revive items; when false, pressing it only opens the
		/// notify popup.
		/// </summary>
		bool isReviveItem = false;
		/// <summary>
		/// Chooses the hyper revive item over the normal one and is passed on to the server and to
		/// the notify popup.
		/// </summary>
		bool useHyper = false;
		
		public BtnRevive(bool isReviveItem, bool useHyper)
		{
			this.isReviveItem = isReviveItem;
			this.useHyper = useHyper;
		}
		
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void 	OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			bool isReturn = field.ReviveLimitPopup.Control.CheckIconObject.activeInHierarchy;
			NGameObject.NObject.NField.Agent agent = Logic.Static.Entity.User.Pair as NGameObject.NObject.NField.Agent;
			
			field.ReviveLimitPopup.Control.BtnRevive.eType = NGameObject.NControl.NReviveLimitPopup.BtnRevive.EType.Cash;
			if (field.ReviveLimitPopup.Control.BtnRevive.eType == NGameObject.NControl.NReviveLimitPopup.BtnRevive.EType.Cash)
			{
				// The world type string picks the path. ThemaDungeon uses the quest dungeon's cash
				// revive table with a revive count fixed at 1. Any other world type uses the elite
				// table with the user's own cash revive count.
				if (field.ReviveLimitPopup.WorldType.Equals("ThemaDungeon"))
				{
					if (Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon != null && Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight != null)
					{
						var user = Logic.Static.Entity.User;
						var reviveCount = 1;
						
						Logic.NTable.NFlyweight.NThemaDungeon.QuestDungeon.Flyweight questDungeon = Logic.Static.Entity.User.ThemaDungeon.Flyweight.QuestDungeon.Flyweight;
						if (questDungeon == null)
						{
							return;
						}
						
						if (isReviveItem == false)
						{
							OpenNotify(useHyper);
							return;
						}
						
						Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight cashRevive = questDungeon.CashReviveCode.Flyweight;
						// The cost starts as the table's last cost and is replaced by the tree
						// entry for the revive count if there is one. For example, with entries
						// for counts 1 and 2, a count of 3 pays LastCost. Only the Cristal and
						// Item types send a request.
						if (cashRevive.eType == Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Cristal)
						{
							var cost = cashRevive.LastCost;
							var isHaveKey = cashRevive.Tree.ContainsKey(reviveCount);
							
							if(isHaveKey == true)
							{
								cashRevive.Tree.TryGetValue(reviveCount, out cost);
							}
							
							// A cost of 0 ends the press with no message and no request.
							if ( cost == 0 )
							{
								return;
							}
							
							var totalCash = Logic.Static.Entity.Account.Cash;
							// With too few crystals, the lack-cash notice is shown and nothing is
							// sent.
							if (totalCash < cost)
							{
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Revive_LackCash");
								return;
							}
							
							Logic.NPerform.NGame.NThemaDungeon.QA_CashRevive.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.BaseDirection, isReturn);
						}
						else if (cashRevive.eType == Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item)
						{
							var cost = cashRevive.LastItemCost;
							var isHaveKey = cashRevive.ItemTree.ContainsKey(reviveCount);
							
							if(isHaveKey == true)
							{
								cashRevive.ItemTree.TryGetValue(reviveCount, out cost);
							}
							
							if ( cost == 0 )
							{
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("UnUsable_ReviveWorld");
								return;
							}
							
							// useHyper decides which item is counted. A missing item code shows
							// the unusable notice, and holding fewer items than the cost opens the
							// notify popup.
							if(this.useHyper == true)
							{
								var reviveItem = cashRevive.HyperReviveItemCode;
								
								if( reviveItem == null )
								{
									NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("UnUsable_ReviveWorld");
									return;
								}
								
								var count = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(reviveItem);
								if (count < cost)
								{
									OpenNotify( this.useHyper );
									return;
								}
							}
							else
							{
								var reviveItem = cashRevive.reviveItemCode;
								
								if( reviveItem == null )
								{
									NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("UnUsable_ReviveWorld");
									return;
								}
								
								var count = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(reviveItem);
								if (count < cost)
								{
									OpenNotify( this.useHyper );
									return;
								}
							}
							
							// useHyper is forwarded so the request matches the item that was
							// counted.
							Logic.NPerform.NGame.NThemaDungeon.QA_ItemRevive.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.BaseDirection, isReturn, this.useHyper);
						}
					}
				}
				else
				{
					var user = Logic.Static.Entity.User;
					// Here the revive count comes from the user's elite property, so the table
					// entry chosen follows that count.
					var reviveCount = user.Property.Elite.GetCashReviveCount();
					
					Logic.NTable.NFlyweight.NWorld.Elite.Flyweight eliteFlyweight = user.Property.Elite.GetEliteFlyweight();
					if (eliteFlyweight == null)
					{
						return;
					}
					
					if (isReviveItem == false)
					{
						OpenNotify(useHyper);
						return;
					}
					
					Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight cashRevive = eliteFlyweight.CashReviveCode.Flyweight;
					// From here the steps match the theme dungeon path, using the elite requests.
					if (cashRevive.eType == Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Cristal)
					{
						var cost = cashRevive.LastCost;
						var isHaveKey = cashRevive.Tree.ContainsKey(reviveCount);
						
						if(isHaveKey == true)
						{
							cashRevive.Tree.TryGetValue(reviveCount, out cost);
						}
						
						if ( cost == 0 )
						{
							return;
						}
						
						var totalCash = Logic.Static.Entity.Account.Cash;
						if (totalCash < cost)
						{
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Revive_LackCash");
							return;
						}
						
						Logic.NPerform.NGame.NElite.CQ_CashRevive.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.BaseDirection, isReturn);
					}
					else if (cashRevive.eType == Logic.NTable.NFlyweight.NShop.CashRevive.Flyweight.EType.Item)
					{
						var cost = cashRevive.LastItemCost;
						var isHaveKey = cashRevive.ItemTree.ContainsKey(reviveCount);
						
						if(isHaveKey == true)
						{
							cashRevive.ItemTree.TryGetValue(reviveCount, out cost);
						}
						
						if ( cost == 0 )
						{
							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("UnUsable_ReviveWorld");
							return;
						}
						
						if(this.useHyper == true)
						{
							var reviveItem = cashRevive.HyperReviveItemCode;
							
							if( reviveItem == null )
							{
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("UnUsable_ReviveWorld");
								return;
							}
							
							var count = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(reviveItem);
							if (count < cost)
							{
								OpenNotify( this.useHyper );
								return;
							}
						}
						else
						{
							var reviveItem = cashRevive.reviveItemCode;
							
							if( reviveItem == null )
							{
								NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("UnUsable_ReviveWorld");
								return;
							}
							
							var count = NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(reviveItem);
							if (count < cost)
							{
								OpenNotify( this.useHyper );
								return;
							}
						}
						
						Logic.NPerform.NGame.NElite.CQ_ItemRevive.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x, agent.ActionNew.BaseDirection, isReturn, this.useHyper);
					}
				}
			}
			else
			{
				Logic.NPerform.NGame.NWorld.CQ_Revive.Send(agent.ActionNew.Walker.Terrain.Index, (int)agent.ActionNew.Walker.Absolute.x , agent.ActionNew.BaseDirection, isReturn);
			}
		}
		
		/// <summary>
		/// Opens the notify popup at most once; if one is already loaded, nothing happens. UseHyper
		/// is stored on the popup so the load callback can choose which description to show.
		/// </summary>
		private static void OpenNotify(bool useHyper)
		{
			if (NGameObject.NObject.Static.Instance.Field.ReviveNotifyPopup != null)
			{
				return;
			}
		 	NGameObject.NObject.Static.Instance.Field.ReviveNotifyPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ReviveNotifyPopup>.Load(LoadComplateReviveNotifyUI);
			NGameObject.NObject.Static.Instance.Field.ReviveNotifyPopup.UseHyper = useHyper;
		}
		
		private static void LoadComplateReviveNotifyUI(NGameObject.NObject.NField.NControl.ReviveNotifyPopup objectControl)
		{
			bool isTrue = true;
		
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The loaded control must be the one OpenNotify stored, because the rest of the
			// callback works through the field.
			Swift.Infra.Trace.Assert(objectControl == field.ReviveNotifyPopup);
			field.ReviveNotifyPopup.Control.Enable(false);
			// Confirm and Cancel get fresh handlers from the notify popup's namespace.
			field.ReviveNotifyPopup.Control.Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NReviveNotifyPopup.Confirm();
			field.ReviveNotifyPopup.Control.Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NReviveNotifyPopup.Cancel();
			// Exactly one description is shown: the normal one when UseHyper is false, the hyper
			// one when it is true.
			field.ReviveNotifyPopup.Control.Desc_Revive.gameObject.SetActive(!(field.ReviveNotifyPopup.UseHyper));
			field.ReviveNotifyPopup.Control.Desc_ReviveHyper.gameObject.SetActive(isTrue == field.ReviveNotifyPopup.UseHyper);
		}
	}
	/// <summary>
	/// Toggles the check icon whose state becomes the return flag in respawn and revive requests.
	/// Turning it on needs at least one buff freezer in the bag; without one, a system message is
	/// shown and the icon stays off. Turning it off needs no check.
	/// </summary>
	public class BuffFreezerCheck : NBase.NObject.IHandler
	{	
		public void		OnDown()	{}
		public void		OnLongDown()	{}
		public void		OnHover()	{}
		public void 	OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			bool checkState = field.ReviveLimitPopup.Control.CheckIconObject.activeInHierarchy;
			
			if( checkState == false )
			{
				int stackCount = 0;
				Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight binaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BuffFreezerBinaryFlyweight;
				Logic.NFeature.NProperty.Bag.Sort exist = null;
				if( binaryFlyweight != null && Logic.Static.Entity.User.Bag.SortTree.TryGetValue(binaryFlyweight, out exist) == true )
				{
					stackCount = exist.StackCount;								
				}
				
				// A missing flyweight or a missing bag entry leaves the count at 0, so both cases
				// count as having no buff freezer.
				if( stackCount == 0 )
				{
					ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Revive_Not_Enough_BuffFreezer");
					string errorMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Revive_Not_Enough_BuffFreezer");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(errorMessage, messageFlyweight.MessageType.Flyweight);
					return;
				}
			}
			
			field.ReviveLimitPopup.Control.CheckIconObject.SetActive(!checkState);
		}
	}
}
