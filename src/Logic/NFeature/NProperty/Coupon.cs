/*
 * Tracks one flag: Send clears it, while Recv and Clear set it again, so IsSend is false between a
 * Send and the next Recv.
 */
namespace Logic.NFeature.NProperty
{
	public class Coupon
	{
		//! 함수
		#region Func
		public Coupon()
		{
			isSend = true;
		}

		public void Clear()
		{
			isSend = true;
		}
		#endregion

		public bool IsSend()
		{
			return isSend;
		}

		public void Send()
		{
			isSend = false;
		}

		public void Recv()
		{
			isSend = true;
		}

		//! 변수
		#region Var
		private bool isSend;
		#endregion
	}
}
