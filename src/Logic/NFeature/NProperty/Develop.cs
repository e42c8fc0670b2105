/*
 * Stores development switches as bool and int arrays indexed directly by enum value. Both enums
 * start at 1 and end with __MAX__, which sizes the arrays, so slot 0 is never named. For example,
 * EBoolean runs from 1 to 5, so __MAX__ is 6 and arrBoolean has six slots. Passing __MAX__ itself
 * to Get or Set would index past the end. Clear zeroes every slot.
 */
namespace Logic.NFeature.NProperty
{
	public class Develop
	{
		public enum EBoolean
		{
			EventDiceFleely = 1,
			NewBattle,
			DevQuiz,
            MaeSaengOpen,
			ForceServerGacha,

			__MAX__
		}
		
		public enum EInteger
		{
			Sample = 1,

			__MAX__
		}
		
		//! 변수
		#region Var
		private bool[] arrBoolean = new bool[(int)EBoolean.__MAX__];
		private int[] arrInteger = new int[(int)EInteger.__MAX__];
		#endregion

		//! 함수
		#region Func
		public Develop()
		{
		}

		public bool Get(EBoolean type)
		{
			return this.arrBoolean[(int)type];
		}

		public void Set(EBoolean type, bool value)
		{
			this.arrBoolean[(int)type] = value; 
		}

		public int Get(EInteger type)
		{
			return this.arrInteger[(int)type];
		}

		public void Set(EInteger type, int value)
		{
			this.arrInteger[(int)type] = value; 
		}

		public void Clear()
		{
			System.Array.Clear(this.arrBoolean, 0, this.arrBoolean.Length);
			System.Array.Clear(this.arrInteger, 0, this.arrInteger.Length);
		}
		#endregion
	}
}
