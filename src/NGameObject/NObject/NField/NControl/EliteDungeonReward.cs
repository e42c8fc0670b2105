using System.Collections.Generic;

namespace NGameObject.NObject.NField.NControl
{
	using NGameObject.NControl;
	
	// 격수고 보상완료 팝업.
	public class EliteDungeonReward : AObjectControl
	{
		// m_ResultItemIndexList
		public List<int> itemIndexList = null;
		// m_ResultRemainTick : 남은 보상 시간
		public ulong remainTick = 0;

		/// <summary>
		/// Typed view of the attached control, or null for another type.
		/// </summary>
		public NGameObject.NControl.EliteDungeonReward Control { get { return GetControl() as NGameObject.NControl.EliteDungeonReward; } }
	}
}
