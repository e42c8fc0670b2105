/*
 * Lazily creates one shared instance on first access; its private constructor builds the single
 * Market that every caller receives.
 */
namespace NGameObject.NPurchase
{
	public class Static
	{
		private Static()
		{
			Market = new Market ();
		}
		private static Static instance = null;
		public static Static Instance
		{
			get{
				if (null == instance)
				{
					instance = new Static ();
				}
				return instance;
			}
		}

		public Market Market
		{
			get;
			private set;
		}
	}
}
