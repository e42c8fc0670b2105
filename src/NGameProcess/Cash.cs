/*
 * Transfer condition "Cash". Check passes when the user's Bag.Money is at least the condition
 * value. SetInformation shows a cash icon and the cost in the field's transfer info popup.
 * SetAlertInformation raises the shortage notice. SetInformation reaches the popup through the
 * field singleton, so the field's Transfer control must already exist.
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
					class Cash : ICondition, Swift.Infra.NFlyweight.IStrategy
					{
						public Cash()
						{ }

						// ICondition 상속   
						public string Type
						{
							get
							{
								return "Cash";
							}
						}

						public bool Check(Logic.NFeature.User user, Flyweight.ConditionElement condition)
						{
							// Equal amounts pass: money 100 against a cost of 100 returns true,
							// and only a strictly smaller balance fails.
							if (user.Bag.Money < condition.Value.Value)
								return false;

							return true;
						}

						public void SetInformation(Flyweight.ConditionElement condition)
						{
							NGameObject.NObject.NField.NControl.Transfer transfer = NGameObject.NObject.Static.Instance.Field.Transfer;
							NGameObject.NControl.Transfer control = transfer.Control;

							control.InfoPopup.CostIcon.SetSprite("inven_button02_cash", true);

							control.InfoPopup.Cost.SetText(condition.Value.Value.ToString());
						}

						public void SetAlertInformation(Flyweight.ConditionElement condition)
						{
							// Both tables are searched with the same code. The language entry
							// supplies the text and the system message entry supplies how the
							// notice is shown.
							ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsg = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("SystemMsg_LackCash");
                            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("SystemMsg_LackCash");

							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(lang.Msg.Value, sysMsg.MessageType.Flyweight);
						}
					}
				}
			}
		}
	}
}
