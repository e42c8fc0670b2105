/*
 * Singleton, created when the type is initialized, that holds one Container shared by all callers.
 */
namespace NGameProcess.NCreature.NUpdater.NAnimation
{
	internal class Static
	{
		private Static()
		{
			this.Container = new Container();
		}

		private static Static instance = new Static();
		
		public static Static Instance
		{
			get { return instance; }
		}

		public Container Container
		{
			get;
			private set;
		}
	}
}
