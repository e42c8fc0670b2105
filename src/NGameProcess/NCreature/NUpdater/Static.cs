/*
 * Exposes one shared Updater through Instance, built once at class initialization; the private
 * constructor prevents other copies.
 */
namespace NGameProcess.NCreature.NUpdater
{
	public class Static
	{
		private Static() { this.Updater = new Updater(); }
		private static Static instance = new Static();
		public static Static Instance { get { return instance; } }
		public Updater Updater { get; private set; }
	}
}
