/*
 * Submits paper as the player's rock-paper-scissors hand, but only while the field holds the event
 * object. If that object is null, the release is ignored.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NEventRockPaperScissors
{
	public class Paper : NBase.NObject.IHandler
	{
		public Paper() {}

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
			NGameProcess.NField.NFunction.EventRockPaperScissors.SelectHandType(EventRockPaperScissors.HandType.Paper);
		}
	}
}
