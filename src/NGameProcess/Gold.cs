/*
 * Transfer condition "Gold". Check and SetInformation both compare Bag.Money with the condition
 * value: Check to allow the transfer, SetInformation to colour the cost text in the transfer info
 * popup. SetAlertInformation shows the money-shortage notice from the message tables.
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
					class Gold : ICondition, Swift.Infra.NFlyweight.IStrategy
					{
						public Gold()
						{ }

						// ICondition 상속
						public string Type
						{
							get
							{
								return "Gold";
							}
						}

						public bool Check(Logic.NFeature.User user, Flyweight.ConditionElement condition)
						{
							// A balance equal to the cost passes; only a smaller one fails.
							if (user.Bag.Money < condition.Value.Value)
								return false;

							return true;
						}

						public void SetInformation(Flyweight.ConditionElement condition)
						{
							NGameObject.NObject.NField.NControl.Transfer transfer = NGameObject.NObject.Static.Instance.Field.Transfer;
							NGameObject.NControl.Transfer control = transfer.Control;

							// Reads the global user rather than a parameter, so the colour always
							// reflects the local player's own money.
							long myGold = Logic.Static.Entity.User.Bag.Money;

							// The cost text is prefixed with a colour tag chosen by affordability.
							// With 300 money and a cost of 500 the first tag is used; with 500 or
							// more the second is used.
							if (myGold < condition.Value.Value)
							{
								control.InfoPopup.Cost.SetText("[E03519]" + condition.Value.Value.ToString());
							}
							else
							{
								control.InfoPopup.Cost.SetText("[888888]" + condition.Value.Value.ToString());
							}
						}

						public void SetAlertInformation(Flyweight.ConditionElement condition)
						{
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
