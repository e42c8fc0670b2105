/*
 * Single shared holder of the monster state objects, created once through a static field and a
 * private constructor. Every monster agent uses these same instances, which the states return on
 * transition.
 */
namespace NGameProcess.NField.NHandler.NAgent.NMonster
{
	public class Static
	{
		static Static instance = new Static();
		public static Static Instance
		{
			get { return instance; }
		}

		Static()
		{
			this.Init = new Init();
			this.Regen = new Regen();
			this.Live = new Live();
			this.Dead = new Dead();
			this.Corpse = new Corpse();
		}

		public Init Init
		{
			get;
			private set;
		}
		public Regen Regen
		{
			get;
			private set;
		}
		public Live Live
		{
			get;
			private set;
		}
		public Dead Dead
		{
			get;
			private set;
		}
		public Corpse Corpse
		{
			get;
			private set;
		}
	}
}
