/*
 * Starts a rock-paper-scissors round only after three checks, each of which returns silently on
 * failure. The field must hold the event object, an event entry must be active at the server-based
 * local time, and the event's PlayGameType must equal OnGoind.
 */
using NGameObject.NObject;
using Swift.Infra;
using Flyweight = Logic.NTable.NFlyweight.NEvent.RockPaperScissors.Flyweight;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NEventRockPaperScissors
{
	public class Start : NBase.NObject.IHandler
	{
		public Start() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.EventRockPaperScissors == null)
			{
				return;
			}
			// The active event entry is looked up by server time converted to local time.
			System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			Flyweight info = Logic.NTable.NFlyweight.NEvent.RockPaperScissors.Static.Instance.GetActive(now);
			if (info == null)
			{
				return;
			}
			if ((field.EventRockPaperScissors.PlayGameType != NGameObject.NControl.EventRockPaperScissors.PlayGame.OnGoind))
			{
				return;
			}
			NGameProcess.NField.NFunction.EventRockPaperScissors.GameStart();
		}
	}
}
