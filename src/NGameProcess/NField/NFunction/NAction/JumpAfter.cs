/*
 * Pairs a tick and an x/y position with an optional next IJump state.
 */
namespace NGameProcess.NField.NFunction.NAction
{
	public struct JumpAfter
	{
		public ulong tick;
		public float x;
		public float y;
		public IJump nextState;
		/// <summary>
		/// If nextState is omitted, it is left null.
		/// </summary>
		public JumpAfter (ulong tick, float x, float y, IJump nextState = null)
		{
			this.tick = tick;
			this.x = x;
			this.y = y;
			this.nextState = nextState;
		}
	}
}
