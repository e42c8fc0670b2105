/*
 * Pooled HUD base holding its pool key and closing its Contents at most once.
 */
namespace NGameObject.NObject.NField.NHud.NProceduralHud
{
	public class IProceduralHud
	{
		public int hash;
		protected Contents contents;
		
		public void Close()
		{
			if(null != contents)
			{
				contents.Close();
				contents = null;
			}
		}
	}
}
