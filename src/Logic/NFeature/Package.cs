namespace Logic.NFeature
{
	/// <summary>
	/// Package reward kinds; a banner notice names its kind by the byte value of ESubType.
	/// </summary>
	public class Package
	{
		public class Reward
		{
			public enum ESubType : byte
			{
				TJBanner,		// Tapjoy 배너 (배너 테이블 인덱스)
				ToyBanner,		// Toy 배너 (인덱스 그대로)
			}
		}
	}
}
