/*
 * Declares the client sheet table that maps a job code to a list of UI object names, each with a
 * UI language code. Its extension hooks are empty and its facade is created on first access.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NBattle
{
	public class SkillUITip
	{		
		[Flyweight("Client.SkillUITip")]
		public class Flyweight : AFlyweight
		{			
			/// <summary>
			/// One list entry pairing a UI object name with a UI language code.
			/// </summary>
			public class Set : AElement
			{
				public Text ObjectName;
				public Text UILanguageCode;				
				public Set()
				{
					ObjectName = new Text("ObjectName", this);
					UILanguageCode = new Text("UILanguageCode", this);
				}
			}
					
			public Text JobCode;
			public Elements<Set> Sets;
			public Flyweight()
			{
				JobCode = new Text("JobCode", this);
				Sets = new Elements<Set>("Sets", this);
			}
		}
	
		class Extend : IExtend
		{
			public Extend() { }
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) { }
			public void OnAfterLink() { }
			public void OnAfterValidate() { }
		}

		public class Static : Facade<Flyweight>
		{
			private static Static instance = null;
			public static Static Instance
			{
				get
				{
					if (instance == null)
						instance = new Static();
					return instance;
				}
			}

			/// <summary>
			/// Unlike the paired tables, this constructor sets no container pair and no serializer.
			/// </summary>
			public Static() : base(new Extend())
			{
			}
		}
	}
}
