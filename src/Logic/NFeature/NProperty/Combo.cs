/*
 * Holds one combo's state: its flyweight, an accumulated float and a combo count, all reset to
 * null or zero by Clear.
 */
#region usings...

#endregion

namespace Logic.NFeature.NProperty
{
	public class Combo
	{
		//! 함수
		#region public methods

		public Combo()
		{ }

		#endregion

		//! 프로퍼티

		#region public properties

		public Logic.NTable.NFlyweight.NBattle.Combo.Flyweight Flyweight { get; set; }
		public float Accum { get; set; }
		public int ComboCount { get; set; }

		#endregion

		//! 함수

		#region public methods

		public void Clear() 
		{
			Flyweight = null;
			Accum = 0f;
			ComboCount = 0;
		}

		#endregion
	}
}
