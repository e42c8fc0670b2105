/*
 * Transfer condition "Level", comparing the player's level index with the condition value. Check
 * allows or blocks the transfer. SetInformation writes the required level into the transfer info
 * popup, coloured by whether it is met. SetAlertInformation formats the required level into the
 * bad-level notice.
 */
using Flyweight = Logic.NTable.NFlyweight.NWorld.Transfer.Flyweight;


namespace NGameProcess
{
	namespace NField
	{
		namespace NFunction
		{
			namespace NStrategy
			{
				namespace NTransfer
				{
					class Level : ICondition, Swift.Infra.NFlyweight.IStrategy
					{
						public Level()
						{ }

						// ICondition 상속     
						public string Type
						{
							get
							{
								return "Level";
							}
						}

						public bool Check(Logic.NFeature.User user, Flyweight.ConditionElement condition)
						{
							// Level 10 meets a requirement of 10, but level 9 does not.
							if (user.Property.Player.Level.Level.Index.Value < condition.Value.Value)
								return false;

							return true;
						}

						public void SetInformation(Flyweight.ConditionElement condition)
						{
							NGameObject.NObject.NField.NControl.Transfer transfer = NGameObject.NObject.Static.Instance.Field.Transfer;
							NGameObject.NControl.Transfer control = transfer.Control;

							int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

							// Same comparison as Check, but against the global user. The
							// requirement is shown as "Lv" plus the number, with one colour tag
							// when unmet and another when met.
							if (myLevel < condition.Value.Value)
							{
								control.InfoPopup.Level.SetText("[FF0000]Lv" + condition.Value.Value);
							}
							else
							{
								control.InfoPopup.Level.SetText("[898989]Lv" + condition.Value.Value);
							}
						}

						public void SetAlertInformation(Flyweight.ConditionElement condition)
						{
							ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsg = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("Transfer_BadLevelCondition");
                            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("Transfer_BadLevelCondition");

							// The required level fills the first format placeholder of the table
							// text, so a requirement of 20 appears wherever that text puts {0}.
							string strMsg = string.Format(lang.Msg.Value, condition.Value.Value);

							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(strMsg, sysMsg.MessageType.Flyweight);
						}
					}
				}
			}
		}
	}
}
