/*
 * Logic object holding a remaining time in seconds, which is fixed at construction because the
 * setter is private.
 */
using NBase.NObject;
using Logic.NEvent;

namespace NGameObject.NControl.NMiniDungeon
{
	public class NewRemainTimer : NBase.ALogicObject
	{
		public int RemainSec { get; private set; }

		public NewRemainTimer(int remainSec)
		{
			RemainSec = remainSec;
		}
	}
}
