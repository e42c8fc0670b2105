/*
 * Wraps the net pyramid result popup and carries the run outcome in public fields: wave, life,
 * point, total exp, and the reward type, gold leaf, item index, stack count and period index.
 */
using NGameObject.NControl;
using NGameObject.NControl.NThemaDungeon.NNetPyramid;

namespace NGameObject.NObject.NField.NControl.NThemaDungeon.NNetPyramid
{
	public class ResultPopup : AObjectControl
	{
		public int wave;
		public int life;
		public int point;
		public int totalExp;
		public int rewardType;
		public int rewardGoldLeaf;
		public int rewardItemIndex;
		public int rewardItemStackCount;
		public int rewardItemPeriodIndex;

		public ResultPopup() 
		{
		}

		public NGameObject.NControl.NThemaDungeon.NNetPyramid.ResultPopup Control
		{
			get
			{
				return GetControl() as NGameObject.NControl.NThemaDungeon.NNetPyramid.ResultPopup;
			}
		}
	}
}
