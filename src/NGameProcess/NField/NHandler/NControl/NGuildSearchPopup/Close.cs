/*
 * Input handlers for the guild search and create popups, the guild confirmation dialogs, the
 * hot-time alarm buttons, the item selection popup and the item info auction button. Each class
 * implements IHandler and leaves OnDown, OnLongDown and OnHover empty, so all of its work happens
 * in OnUp. The handlers read shared state through the static Field singleton and its popup
 * controls, and they check player level, typed text and table limits. A failed check shows a
 * system message and returns; otherwise a QA_ request is sent. A popup is closed by unloading it
 * through the generic UI Loader and then setting its Field slot to null, and handlers that read a
 * slot without a null check rely on that popup being loaded.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildSearchPopup
{
	/// <summary>
	/// Closes the guild search popup without sending anything.
	/// </summary>
	public class Close : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			// Input.CallbackInput reads Field.GuildSearchPopup, which is set to null below, so the
			// keyboard is closed before the popup goes away.
			NGameProcess.NStatic.Keyboard.Close();
			
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSearchPopup>.Unload(field.GuildSearchPopup);
			// Nulling the slot after Unload marks the popup as gone; Create, RequestJoin and the
			// search handlers read GuildSearchPopup.Control without a null check.
			field.GuildSearchPopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NCreateGroup
{
	/// <summary>
	/// Checks a new guild name and the player's funds, then sends the create request and closes the
	/// popup; any failed check shows a system message and returns without sending.
	/// </summary>
	public class Create : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var objectControl = NGameObject.NObject.Static.Instance.Field.GuildSearchPopup.Control;
			
			int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
			// Level gate: with player level 9 and MinGuilderLevel 10 the create stops here, and
			// minGuilderLevel is passed as the format argument of the localized message.
			int minGuilderLevel = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuilderLevel.Flyweight.Index.Value;

			if (level < minGuilderLevel)
			{
				var message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Create_NotEnoughLevel");
				var languageCell = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Create_NotEnoughLevel");
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(string.Format(languageCell.Msg.Value, minGuilderLevel), message.MessageType.Flyweight);
				return;
			}

			// TextData holds the typed name; Trim removes whitespace only at the ends, and the
			// Replace calls below strip tabs and line breaks anywhere inside it.
			string name = objectControl.CreateGroup.TextData.Trim();

			name = name.Replace("\t", string.Empty);
			name = name.Replace("\n", string.Empty);
			name = name.Replace("\r\n", string.Empty);
			
			// When Developer is set, the pattern and blacklist checks are skipped, but the empty,
			// length and cost checks below still apply.
			if (false == Logic.Static.Entity.Developer)
			{
				bool validName = NBase.NObject.Static.Instance.Regular.IsNameRegular(name);
				if (false == validName)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Create_NotRegular");
					return;
				}
				
				// The lowercased copy is used only for the blacklist lookup; the name that gets
				// sent keeps its original casing.
				string filteringStr = name.ToLower();
				var vocabulary = ClientLogic.Table.NFlyweight.NSlang.NicknameSlang.Static.Instance.Vocabulary;

				// A false result from CheckBlackList rejects the name.
				bool filteringName = vocabulary.CheckBlackList(filteringStr);
				if (false == filteringName)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Create_NotUseGuildName");
					return;
				}
			}
			
			
			// A name made only of one backspace character counts as empty; other backspaces are
			// removed next, before the length is measured, so "ab\bc" is measured as "abc", length
			// 3.
			if (string.IsNullOrEmpty(name) || name == "\b")
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Create_EmptyName");
				return;
			}

			name = name.Replace("\b", string.Empty);
			
			// Both bounds are inclusive: with MinGuildNameLength 2 and MaxGuildNameLength 8, "A"
			// fails with Guild_Create_UnderflowName, a 9-character name fails with
			// Guild_WrongTextLength, and lengths 2 to 8 pass.
			if (name.Length < Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuildNameLength.Value)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Create_UnderflowName");
				return;
			}

			if (name.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxGuildNameLength.Value)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_WrongTextLength");
				return;
			}

			// With GuildReform enabled, the cost is checked against bag money and a shortfall only
			// shows a message; otherwise it is checked against account cash and a shortfall opens
			// CristalNotEnoughPopup instead.
			bool isEnableReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
			if (isEnableReform)
			{
				long myMoney = Logic.Static.Entity.User.Bag.Money;
				// The int cost is widened to long for the comparison, and a cost equal to the
				// balance passes.
				int cost = objectControl.CreateGroup.CurrentCost;
				if (cost > myMoney)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Bag_LackMoney");
					return;
				}
			}
			else
			{
				long myCash = Logic.Static.Entity.Account.Cash;
				int cost = objectControl.CreateGroup.CurrentCost;
				if (cost > myCash)
				{
					NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Open(NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.OpenType.Guild_Create, true);
					return;
				}
			}
			
			// After sending, the stored text is cleared, the keyboard is closed and the popup is
			// unloaded; the handler does not wait for a reply to the request.
			Logic.NPerform.NGame.NGuild.QA_Create.Send(name);
			
			objectControl.CreateGroup.TextData = string.Empty;
			NGameProcess.NStatic.Keyboard.Close();
			
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSearchPopup>.Unload(field.GuildSearchPopup);
			field.GuildSearchPopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NCreateGroup
{
	/// <summary>
	/// Resets the create-name field, clearing both the stored TextData and the visible label.
	/// </summary>
	public class NameInput : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var objectControl = NGameObject.NObject.Static.Instance.Field.GuildSearchPopup.Control;
			
			objectControl.CreateGroup.TextData = string.Empty;
			objectControl.CreateGroup.NameInputText.SetText (string.Empty);

			NGameProcess.NStatic.Keyboard.Close();
			// Close is called before Open, so any earlier keyboard session ends before
			// Guild.CreateInputCallback is attached.
			NGameProcess.NStatic.Keyboard.Open (NGameProcess.NField.NFunction.Guild.CreateInputCallback);
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NJoinGroup
{
	/// <summary>
	/// Joins or applies to the guild held in JoinGroup.SearchInfo; a press does nothing until a
	/// search result has been stored there.
	/// </summary>
	public class RequestJoin : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var objectControl = NGameObject.NObject.Static.Instance.Field.GuildSearchPopup.Control;

			if (null == objectControl.JoinGroup.SearchInfo)
			{
				return;
			}
			
			// Both branches apply the same two level gates; only the reform branch looks at the
			// guild's join type and member count.
			bool isEnableReform = Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);
			if (isEnableReform)
			{
				int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
				int minGuilderLevel = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuilderLevel.Flyweight.Index.Value;

				if (level < minGuilderLevel)
				{
					var message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Join_NotEnoughLevel");
					var languageCell = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Join_NotEnoughLevel");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(string.Format(languageCell.Msg.Value, minGuilderLevel), message.MessageType.Flyweight);
					return;
				}
				
				// guildJoinLevel is the guild's own minimum, so level 15 against guildJoinLevel 20
				// fails with Guild_Join_FailCondition even after passing the global gate.
				if (level < objectControl.JoinGroup.SearchInfo.guildJoinLevel)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Join_FailCondition");
					return;
				}

				// guildJoinType is cast directly to EJoinock; only the Open value takes the
				// immediate-join path, and any other value sends a join application.
				Logic.NFeature.EJoinock joinLock = (Logic.NFeature.EJoinock)objectControl.JoinGroup.SearchInfo.guildJoinType;
				if (Logic.NFeature.EJoinock.Open == joinLock)    // 가입 즉시 승인
                {
					// Full-guild check: with guildMaxGuilderCount 30 and guildGuilderCount 30 the
					// join stops here, while 29 proceeds. The max count is also sent with the
					// guild number.
					if (objectControl.JoinGroup.SearchInfo.guildMaxGuilderCount <= objectControl.JoinGroup.SearchInfo.guildGuilderCount)
					{
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Join_Fail_MaxGuilder");
						return;
					}
					
					Logic.NPerform.NGame.NGuild.QA_NotRestrictJoin.Send(objectControl.JoinGroup.SearchInfo.guildNo, objectControl.JoinGroup.SearchInfo.guildMaxGuilderCount);
				}
				else    //가입 신청
				{
					Logic.NPerform.NGame.NGuild.QA_RequestJoin.Send(objectControl.JoinGroup.SearchInfo.guildNo);
				}
			}
			else
			{
				int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
				int minGuilderLevel = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuilderLevel.Flyweight.Index.Value;

				if (level < minGuilderLevel)
				{
					var message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Guild_Join_NotEnoughLevel");
					var languageCell = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Guild_Join_NotEnoughLevel");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(string.Format(languageCell.Msg.Value, minGuilderLevel), message.MessageType.Flyweight);
					return;
				}
				
				if (level < objectControl.JoinGroup.SearchInfo.guildJoinLevel)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Join_FailCondition");
					return;
				}
				
				Logic.NPerform.NGame.NGuild.QA_RequestJoin.Send(objectControl.JoinGroup.SearchInfo.guildNo);
			}
			
			// The popup is unloaded only after a request has been sent; on every early return it
			// stays open.
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSearchPopup>.Unload(field.GuildSearchPopup);
			field.GuildSearchPopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NSearchGroup
{
	/// <summary>
	/// Clears the search label and opens the keyboard with CallbackInput, which copies the typed
	/// text into that label.
	/// </summary>
	public class Input : NBase.NObject.IHandler
	{	
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var objectControl = NGameObject.NObject.Static.Instance.Field.GuildSearchPopup.Control;
			objectControl.SearchGroup.InputText.SetText(string.Empty);
			
			NGameProcess.NStatic.Keyboard.Close();
			NGameProcess.NStatic.Keyboard.Open(this.CallbackInput);
		}
		#endregion
		
		
		/// <summary>
		/// Called by the keyboard with the current text: an empty string or a lone backspace clears
		/// the label, and any other string replaces the label text.
		/// </summary>
		public void CallbackInput (string text, bool isEnd)
		{	
			var objectControl = NGameObject.NObject.Static.Instance.Field.GuildSearchPopup.Control;
			var uiText = objectControl.SearchGroup.InputText;
			if (string.IsNullOrEmpty (text) || text == "\b")
			{
				uiText.SetText (string.Empty);
				return;
			}
			
			uiText.SetText (text);
		}
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NSearchGroup
{
	/// <summary>
	/// Checks the label text against the selected search target, sends a search by name or by
	/// number, then closes the popup and resets the guild menu sort.
	/// </summary>
	public class Search : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var objectControl = NGameObject.NObject.Static.Instance.Field.GuildSearchPopup.Control;
			// The text is read from the label because CallbackInput writes only to the label, not
			// to a stored string.
			string text = objectControl.SearchGroup.InputText.Label.text.Trim();
			
			if (string.IsNullOrEmpty (text) || text == "\b")
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Search_EmptyText");
				return;
			}
			
			text = text.Replace("\b", string.Empty);
			// For GuildName, the length after removing backspaces must lie within the same
			// inclusive Min/MaxGuildNameLength bounds used when creating a guild.
			if (NGameObject.NControl.NGuildSearchPopup.SearchGroup.ETarget.GuildName == objectControl.SearchGroup.Target)
			{
				if (text.Length < Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MinGuildNameLength.Value)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Search_WrongText");
					return;
				}
				
				if (text.Length > Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.MaxGuildNameLength.Value)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Search_WrongText");
					return;
				}
				
				Logic.NPerform.NGame.NGuild.QA_SearchName.Send(text);	
			}
			else if (NGameObject.NControl.NGuildSearchPopup.SearchGroup.ETarget.GuildNo == objectControl.SearchGroup.Target)
			{
				ulong guildNo;
				// For GuildNo the text must parse as an unsigned 64-bit number; "-5", "12a" or a
				// value above ulong.MaxValue all fail TryParse.
				bool success = ulong.TryParse(text, out guildNo);
				if (false == success)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_Search_WrongText");
					return;
				}
				
				Logic.NPerform.NGame.NGuild.QA_SearchNo.Send(guildNo);
			}
			
			// If Target matches neither value, no request is sent, but the popup is still disabled
			// and closed.
			objectControl.Disable();
			NGameProcess.NStatic.Keyboard.Close ();
			
			var field = NGameObject.NObject.Static.Instance.Field;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSearchPopup>.Unload(field.GuildSearchPopup);
			field.GuildSearchPopup = null;
			// Field.GuildMenu is read here without a null check to reset its search sort to None.
			NGameObject.NObject.Static.Instance.Field.GuildMenu.Control.SearchGroup.ChangeSort(NGameObject.NControl.NGuildMenu.SearchGroup.ESortType.None);
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSearchPopup.NSearchGroup
{
	/// <summary>
	/// Switches the search target between name and number.
	/// </summary>
	public class SelectTarget : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			// Temp.Key holds the key of the pressed component and is cast to ETarget.
			var target = (NGameObject.NControl.NGuildSearchPopup.SearchGroup.ETarget)UIBase.NComponent.Static.Instance.Temp.Key;
			var objectControl = NGameObject.NObject.Static.Instance.Field.GuildSearchPopup.Control;
			// Pressing the current target again returns early, so ChangeTarget runs only on a real
			// change.
			if (objectControl.SearchGroup.Target == target)
			{
				return;
			}
			
			objectControl.SearchGroup.ChangeTarget(target);
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	/// <summary>
	/// Dismisses a failure dialog by unloading GuildSimplePopup; if the slot is already null, the
	/// press is ignored.
	/// </summary>
	public class BanquetCreatFaileConfirm : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null == field.GuildSimplePopup)
			{
				return;
			}
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
			field.GuildSimplePopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	/// <summary>
	/// Cancels the buff purchase by closing GuildSimplePopup, with the same null guard as the other
	/// dialog buttons.
	/// </summary>
	public class BuyBuffCancle : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null == field.GuildSimplePopup)
			{
				return;
			}
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
			field.GuildSimplePopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	public class BuyBuffConfirm : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			// Temp.Key holds the buff code of the pressed component. The learn request is sent
			// before the popup check, so it goes out even when GuildSimplePopup is already null.
			int buffCode = (int)UIBase.NComponent.Static.Instance.Temp.Key;
			Logic.NPerform.NGame.NGuild.QA_LearnBuff.Send(true, buffCode);

			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null == field.GuildSimplePopup)
			{
				return;
			}
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
			field.GuildSimplePopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	/// <summary>
	/// Dismisses the buff failure dialog, ignoring the press if the popup is already gone.
	/// </summary>
	public class BuyBuffFaileConfirm : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null == field.GuildSimplePopup)
			{
				return;
			}
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
			field.GuildSimplePopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	/// <summary>
	/// Cancels the move to the agit by closing the dialog only.
	/// </summary>
	public class MoveAgitCancle : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null == field.GuildSimplePopup)
			{
				return;
			}
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
			field.GuildSimplePopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	public class MoveAgitConfirm : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			// If the agit is already open, the move is refused with a localized message, and both
			// the dialog and the guild menu stay loaded.
			if (NGameObject.NObject.Static.Instance.Field.GuildAgit.IsOpen)
			{
				var message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Transfer_CantMoveToCurrentGroup");
				var languageCell = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Transfer_CantMoveToCurrentGroup");
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageCell.Msg.Value, message.MessageType.Flyweight);
				
				return;
			}

			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null == field.GuildSimplePopup)
			{
				return;
			}
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
			field.GuildSimplePopup = null;

			// Both the dialog and the guild menu are unloaded before the place lookup, so if
			// AgitPlaceCode matches no place they are closed and no enter request is sent.
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildMenu>.Unload(field.GuildMenu);
			field.GuildMenu = null;
			
			// AgitPlaceCode names a place row, and the row's Index is the value sent with
			// QA_EnterAgit.
			string agitPlaceCode = Logic.NTable.NFlyweight.NGuild.Condition.Static.Instance.Condition.AgitPlaceCode.Value;
			var agitTable = Logic.NTable.NFlyweight.NWorld.Place.Static.Instance.Container.SearchCode (agitPlaceCode);
			
			if(null == agitTable)
			{
				return;
			}
			
			Logic.NPerform.NGame.NGuild.QA_EnterAgit.Send(agitTable.Index.Value);
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	/// <summary>
	/// Cancels the banquet start by closing the dialog only.
	/// </summary>
	public class StartBanquetCancle : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null == field.GuildSimplePopup)
			{
				return;
			}
			
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
			field.GuildSimplePopup = null;
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NGuildSimplePopup
{
	public class StartBanquetConfirm : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			// A banquet end time later than the current server local time means one already
			// exists; an end time equal to or earlier than now allows a new one.
			Logic.NFeature.Guild guildEntity = Logic.Static.Entity.User.Property.Guilder.Guild;
			Swift.Infra.Static.Trace.Assert (null != guildEntity);
			
			//길드 연회 생성할수 있는 상태인지( 생성 성공 + 종료되지 않음 )
			if (guildEntity.banquetEndTime > Swift.Infra.Clock.Static.ServerTime.LocalTime())
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("GuildBanquetAlreadyCreate");
				return;
			}
			
			// The popup is then closed if it is still loaded; unlike the other dialogs, a null
			// slot is skipped here rather than returned on, since nothing follows.
			Logic.NPerform.NGame.NGuild.QA_BanquetCreate.Send();
			
			var field = NGameObject.NObject.Static.Instance.Field;
			
			if (null != field.GuildSimplePopup)
			{
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildSimplePopup>.Unload(field.GuildSimplePopup);
				field.GuildSimplePopup = null;
			}
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NHotTimeAlarm
{
	/// <summary>
	/// The hot-time alarm's next button delegates directly to HotTime.Next.
	/// </summary>
	public class Next : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameProcess.NField.NFunction.HotTime.Next ();
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NHotTimeAlarm
{
	/// <summary>
	/// The hot-time alarm's previous button delegates to HotTime.Prev.
	/// </summary>
	public class Prev : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameProcess.NField.NFunction.HotTime.Prev ();
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NHotTimeAlarm
{
	/// <summary>
	/// The hot-time alarm's toggle delegates to HotTime.Toggle.
	/// </summary>
	internal class Toggle : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameProcess.NField.NFunction.HotTime.Toggle();
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NInocentItemPopup
{
	/// <summary>
	/// The cancel confirmation is handled entirely by Common.Handle_CancleConfirm.
	/// </summary>
	public class CancleConfirm : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameProcess.NField.NFunction.NInocentItem.Common.Handle_CancleConfirm();
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NInocentItemPopup
{
	/// <summary>
	/// Closing is left entirely to Common.Close.
	/// </summary>
	public class Close : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameProcess.NField.NFunction.NInocentItem.Common.Close();
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NInocentItemPopup
{
	/// <summary>
	/// Confirms the item popup through Common.Handle_Confirm; the item given to the constructor is
	/// kept in selectItem.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		private Logic.NFeature.Item selectItem;	// 네트워크 전송시에 선택되어있는 아이템값을 넘겨주어야 하므로 필요하다.

		#region IHandler Constructor
		public Confirm(Logic.NFeature.Item selectItem)
		{
			this.selectItem = selectItem;
		}
		#endregion
		
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameProcess.NField.NFunction.NInocentItem.Common.Handle_Confirm();
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NInocentItemPopup
{
	/// <summary>
	/// Each instance is bound at construction to the one item it represents.
	/// </summary>
	public class SelectItem : NBase.NObject.IHandler
	{
		private Logic.NFeature.Item selectItem;

		#region IHandler Constructor
		public SelectItem(Logic.NFeature.Item selectItem)
		{
			this.selectItem = selectItem;
		}
		#endregion
		
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}

		public void OnUp()
		{
			// A null item or one whose flyweight has no Equip data is ignored; any other item
			// opens the confirm popup through SetPopup_Confirm.
			if( null == this.selectItem )
			{
				return;
			} // if
			
			if( this.selectItem.Base.Flyweight.Equip.Null )
			{
				return;
			} // if
			
			NGameProcess.NField.NFunction.NInocentItem.Common.SetPopup_Confirm(this.selectItem);
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NInocentItemPopup
{
	/// <summary>
	/// Shows details for the bound item, using the newer item popup when the branch define checked
	/// below is set and the older ItemInfoPopup otherwise.
	/// </summary>
	public class SelectItemInfo : NBase.NObject.IHandler
	{
		private Logic.NFeature.Item selectItem;

		#region IHandler Constructor
		public SelectItemInfo(Logic.NFeature.Item selectItem)
		{
			this.selectItem = selectItem;
		}
		#endregion
		
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}

		public void OnUp()
		{
			if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
            {
				NGameObject.NControl.NItemPopup.NData.OpenPopupData popupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
				// Contents type None with Multi buttons; CompareOpenType is null, so no comparison
				// item is set up.
				popupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Multi);
				popupData.CompareOpenType = null;
				popupData.ItemFeature = selectItem;
				popupData.ItemFlyweight = selectItem.Base.Flyweight;
				NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(popupData);
			}
            else
            {
				var field = NGameObject.NObject.Static.Instance.Field;
				
				// The older popup is loaded only when none is loaded; if one already exists, the
				// press does nothing and LoadComplete is not called.
				if (null == field.ItemInfoPopup)
				{
					field.ItemInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
				}
			}
		}
		
		/// <summary>
		/// Runs when the loader finishes: it enables the control, sets the focus item, installs a
		/// fresh close handler, switches the popup to the Upgrade type and hides the bag and suit
		/// sets, then ShowSuitItem fills in the item.
		/// </summary>
		private void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			field.ItemInfoPopup.Control.Enable(true);
			
			field.ItemInfoPopup.FocusItem = selectItem;

			field.ItemInfoPopup.Control.EquipInfoPopupSet.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NItemInfoEquipment.Close();

			// 필요한 부분만 셋팅
			field.ItemInfoPopup.Control.SetType(global::NGameObject.NControl.ItemInfoPopup.EType.Upgrade);
			field.ItemInfoPopup.Control.EquipInfoPopupSet.BagSet.gameObject.SetActive(false);
			field.ItemInfoPopup.Control.EquipInfoPopupSet.SuitSet.gameObject.SetActive(false);

			NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowSuitItem(field.ItemInfoPopup.FocusItem);
		}
		#endregion
	}
}
namespace NGameProcess.NField.NHandler.NControl.NItemInfoCommon
{
	/// <summary>
	/// Checks whether the focused item may be put up for auction, in this order: free trade slots,
	/// the tradable flag, quick slots 0 and 1, sealed equipment and the auction response gate. Only
	/// when all of them pass is a standard-price query sent.
	/// </summary>
	public class Auction : NBase.NObject.IHandler
	{
		#region IHandler Function
		public void OnDown()
		{
		}
		
		public void OnLongDown()
		{
		}
		
		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			var field = NGameObject.NObject.Static.Instance.Field;
			
			var entity = field.ItemInfoPopup.FocusItem;
			int maxAuctionCount = Logic.Static.Entity.User.Auction.TotalTradeItemSpaceSize;
			int currentSellTradeCount = Logic.Static.Entity.User.Auction.TradeSellItemTree.Count;
			
			// With TotalTradeItemSpaceSize 10 and 10 items already selling the rule fails; with 9
			// selling it passes.
			bool auctionRule = true;
			if (maxAuctionCount <= currentSellTradeCount)
			{
				auctionRule = false;
			}
			if (false == auctionRule)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_MaxTradeSpaceSizeOver");
			}	
			else if (!entity.Base.Flyweight.Trade)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_ImpossibleTradeItem");
			}
			else
			{
				var quickSlotItemTree = Logic.Static.Entity.User.QuickSlot.ItemTree;
				// Only quick-slot keys 0 and 1 are checked, and the match is by flyweight, so any
				// item sharing the flyweight of a quick-slot entry is blocked, not just the same
				// instance.
				if (quickSlotItemTree.ContainsKey(0) && entity.Base.Flyweight == quickSlotItemTree[0])
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
				}
				else if (quickSlotItemTree.ContainsKey(1) && entity.Base.Flyweight == quickSlotItemTree[1])
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
				}
				else if (!entity.Base.Flyweight.Equip.Null && entity.Equip.IsSealed)
				{
					// entity.Equip.IsSealed is read only for items whose flyweight has Equip data,
					// because of the short-circuit test before it.
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellSealedItem");
				}
				else if(false == field.Auction.CanUseResponse(true))
				{
					// When CanUseResponse(true) returns false, this handler does nothing further.
					;
				}
				else
				{
					// The query is keyed by ItemNo; this handler only requests the standard price
					// and does not start the listing itself.
					Logic.NPerform.NGame.NAuction.QA_ItemSalesStandardPrice.Send(entity.Base.ItemNo);
				}
			}
		}
		#endregion
	}
}
