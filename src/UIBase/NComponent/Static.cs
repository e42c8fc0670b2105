/*
 * Keeps one shared instance, created with the type, carrying a settable CUIButton in Temp.
 */
namespace UIBase.NComponent
{
	public class Static
	{
		public Static ()
		{
		
		}
                private static Static _instance = new Static();
                public static Static Instance { get { return _instance; } }

                public CUIButton Temp { get; set; }
	}
}
