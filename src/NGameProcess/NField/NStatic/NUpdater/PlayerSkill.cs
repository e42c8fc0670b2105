/*
 * Fires each attack alarm whose tick has reached the server tick, dequeuing it after OnAlarm. It
 * stops at the first alarm that is still in the future.
 */
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NStatic.NUpdater
{
	internal static class PlayerSkill
	{
		public static void Update()
		{
			var f = NGameObject.NObject.Static.Instance.Field;

			var skillCheck = new NGameObject.NObject.NField.PlayerSkill();
			var attackAlarm = (0 < skillCheck.AlarmQueue.Count) ? skillCheck.AlarmQueue.Peek() : null;
			
			while(attackAlarm != null)
			{
				if(attackAlarm.Tick > Logic.Static.Entity.ServerTick) break;
				attackAlarm.OnAlarm();
				skillCheck.AlarmQueue.Dequeue();
				attackAlarm = (0 < skillCheck.AlarmQueue.Count) ? skillCheck.AlarmQueue.Peek() : null;
			}
		}
	};
}
