/*
 * Transfer condition "Metho". Check passes when Bag.Money is at least the condition value.
 * SetInformation shows a coin icon and the cost in the field's transfer info popup.
 * SetAlertInformation raises the money-shortage notice. SetInformation reaches the popup through
 * the field singleton, so the Transfer control must already exist.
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
					class Metho : ICondition, Swift.Infra.NFlyweight.IStrategy
					{
						public Metho()
						{ }

						// ICondition 상속
						public string Type
						{
							get
							{
								return "Metho";
							}
						}

						public bool Check(Logic.NFeature.User user, Flyweight.ConditionElement condition)
						{
							// Equal amounts pass: money 50 against a cost of 50 returns true, and
							// only a smaller balance fails.
							if (user.Bag.Money < condition.Value.Value)
								return false;

							return true;
						}

						public void SetInformation(Flyweight.ConditionElement condition)
						{
							NGameObject.NObject.NField.NControl.Transfer transfer = NGameObject.NObject.Static.Instance.Field.Transfer;
							NGameObject.NControl.Transfer control = transfer.Control;

							control.InfoPopup.CostIcon.SetSprite("inven_button01_coin", true);

							control.InfoPopup.Cost.SetText(condition.Value.Value.ToString());
						}

						public void SetAlertInformation(Flyweight.ConditionElement condition)
						{
							// The same code is looked up in both tables: the language entry gives
							// the text and the system message entry gives its display type.
							ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight sysMsg = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("SystemMsg_LackMoney");
                            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight lang = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("SystemMsg_LackMoney");

							NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(lang.Msg.Value, sysMsg.MessageType.Flyweight);
						}
					}
				}
			}
		}
	}
}
