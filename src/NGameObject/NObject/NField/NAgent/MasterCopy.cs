/*
 * Holds action interfaces, a terrain and an interval offset, plus an owned IWait queue exposed by
 * reference for callers to fill and drain.
 */
using System.Collections.Generic;
using Logic.NFeature.NProperty.NAction;

namespace NGameObject.NObject.NField.NAgent
{
	public class MasterCopy
	{
		public IBase MasterBase { get; set; }
		public IJump MasterJump { get; set; }
		public IExtra MasterExtra { get; set; }
		private Queue<IWait> waitQueue = new Queue<IWait>();
		public Queue<IWait> WaitQueue { get { return waitQueue; } }
		public Terrain MasterTerrain { get; set; }
		public int IntervalOffset { get; set; }
	}
}
