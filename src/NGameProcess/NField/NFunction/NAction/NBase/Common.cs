/*
 * Computes a coordinate either by linear interpolation between two ticks or by moving a distance
 * in a direction.
 */
namespace NGameProcess.NField.NFunction.NAction.NBase{
	public class Common{
		/// <summary>
		/// toTickとtoX座標を用いることで、
		/// tickの時点での座標を取得する
		/// </summary>
		public static float GetPosition(ulong tick, ulong fromTick, float fromX, ulong toTick, float toX){
			// For example, moving from 0 at tick 10 to 10 at tick 20 gives 10 * 5 / 10 + 0 = 5 at
			// tick 15.
			float elapsed = (float)(tick - fromTick);
			// If toTick equals fromTick, the duration is zero and the float division gives
			// infinity or NaN.
			float duration = (float)(toTick - fromTick);
			return ((toX - fromX) * elapsed / duration) + fromX;
		}
		/// <summary>
		/// 方向と距離から進んだ値を出す
		/// </summary>
		public static float GetPosition(float fromX, bool direction, float distance){
			// True adds the distance and false subtracts it.
			if(direction){
				return fromX + distance;
			}else{
				return fromX - distance;
			}
		}
	}
}
