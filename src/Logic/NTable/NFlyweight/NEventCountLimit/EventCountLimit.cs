/*
 * Loads the EventCountLimit table and, as each row loads, turns its User and Duration text into
 * the EUser and EDuration enums so callers can switch on them.
 */
namespace Logic.NTable.NFlyweight.NEventCountLimit
{
	using Swift.Infra.NFlyweight; // for Flyweight, IExtend, Facade, etc
	using System.Collections.Generic; // for Dictionary

	public class EventCountLimit
	{
		public enum EUser : int
		{
			Character = 0,
			Account,
		}

		public enum EDuration : int
		{
			Daily = 0,
			Monthly,
			Forever,
		}

		[Flyweight("EventCountLimit")]
		public class Flyweight : AFlyweight
		{
			public Code Code;
			public Index Index;
			public Text User;
			public Text Duration;
			public EUser eUser;
			public EDuration eDuration;

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				User = new Text("User", this);
				Duration = new Text("Duration", this);
			}
		}

		class Extend : IExtend
		{
			/// <summary>
			/// Matching is exact and case-sensitive. A value matching none of the strings leaves
			/// the enum at its default 0, which is Character or Daily.
			/// </summary>
			public void OnAfterLoad (AFlyweight flyweight, Dictionary<string, string> row)
			{
				Flyweight instance = flyweight as Flyweight;
				if (instance.User.Value.Equals ("Account"))
				{
					instance.eUser = EUser.Account;
				}
				else if (instance.User.Value.Equals ("Character"))
				{
					instance.eUser = EUser.Character;
				}

				if (instance.Duration.Value.Equals ("Daily"))
				{
					instance.eDuration = EDuration.Daily;
				}
				else if (instance.Duration.Value.Equals ("Monthly"))
				{
					instance.eDuration = EDuration.Monthly;
				}
				else if (instance.Duration.Value.Equals ("Forever"))
				{
					instance.eDuration = EDuration.Forever;
				}
			}

			public void OnAfterLink () {}
			public void OnAfterValidate () {}
		}

		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend()){}

			private static Static instance = new Static();
			public static Static Instance { get { return instance; } }
		}
	}
}
