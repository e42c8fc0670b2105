/*
 * Groups a finish flag, a target x and y position and a direction flag into a single value.
 */
namespace NGameProcess.NField.NFunction.NAction
{
	public struct BaseAfter
	{
		public bool finish;
		public float toX;
		public float toY;
		public bool direction;
		public BaseAfter (bool finish, float toX, float toY, bool direction)
		{
			this.finish = finish;
			this.toX = toX;
			this.toY = toY;
			this.direction = direction;
		}
	}
}
