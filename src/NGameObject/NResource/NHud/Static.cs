/*
 * Eagerly created singleton giving HUD code one shared manager and one shared pool.
 */
namespace NGameObject.NResource.NHud
{
	public class Static
	{
		private Manager manager = new Manager();
		
		private Pool pool = new Pool();

		public Static ()
		{
		}
		
		private static Static instance = new Static ();
		public static Static Instance
		{
			get{
				return instance;
			}
		}
		
		public Manager Manager
		{
			get
			{
				return manager;
			}
		}
		
		public Pool Pool
		{
			get
			{
				return pool;
			}
		}
	}
}
