/*
 * Maps the single-row GuildCondition sheet onto a flyweight of guild limits and costs, and
 * publishes that row through Static.Instance.Condition. Each field is built in the constructor
 * with its column name and its owning flyweight. The nested CreateSub groups the guild-creation
 * cost with a list of prerequisite quests, whose codes resolve lazily against the Task table. Of
 * the Extend hooks handed to the Facade, only OnAfterValidate acts: it walks the loaded rows and
 * stores the row in Condition, so Condition can be read only after validation has run.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NCharacter;
using Logic.NTable.NFlyweight.NQuest;

namespace Logic.NTable.NFlyweight.NGuild
{
	/// <summary>
	/// Global guild rules; the sheet must hold exactly one row.
	/// </summary>
	public class Condition
	{
		[Flyweight("GuildCondition")]
		public class Flyweight : AFlyweight
		{
			/// <summary>
			/// Unqualified Level resolves to the Level type of this namespace before any imported
			/// one, which is why MinGuilderLevel below has to name NCharacter.Level explicitly.
			/// </summary>
			public IndexRef<Level .Flyweight>			StartGuildLevel;
			public IndexRef<NCharacter.Level.Flyweight>			MinGuilderLevel;
			public Integer			MaxJoinCount;
			public Integer			MinGuildNameLength;
			public Integer			MaxGuildNameLength;
			public Integer			MaxGuildDescriptionLength;
			public Integer			MaxSearchRecommendCount;
			/// <summary>
			/// A group of columns under Create; CreateSub builds its own fields with this flyweight
			/// as their parent.
			/// </summary>
			public CreateSub		Create;
			public Integer			SubLeaderCount;
			public Integer			MaxNoticeLength;
			public Integer			MaxReadNoticeCount;
			public Integer			ReJoinWaitTime;
			/// <summary>
			/// Day and hour are separate columns; how they combine is decided by the code that
			/// reads them.
			/// </summary>
			public Integer			NotConnectChangeLeaderDay;
			public Integer			NotConnectChangeLeaderHour;
			public Text				AgitPlaceCode;

			
			/// <summary>
			/// Passing this registers each column object with its owning row; the string is the
			/// column it is read from.
			/// </summary>
			public Flyweight() : base()
			{
				StartGuildLevel		= new IndexRef<Level.Flyweight>("StartGuildLevel", this);
				MinGuilderLevel				= new IndexRef<NCharacter.Level.Flyweight>				("MinGuilderLevel",					this);
				MaxJoinCount				= new Integer			( "MaxJoinCount",				this);
				MinGuildNameLength			= new Integer			( "MinGuildNameLength",			this);
				MaxGuildNameLength			= new Integer			( "MaxGuildNameLength",			this);
				MaxGuildDescriptionLength	= new Integer			( "MaxGuildDescriptionLength",	this);
				MaxSearchRecommendCount		= new Integer			( "MaxSearchRecommendCount",	this);
				Create						= new CreateSub			( "Create",						this);
				SubLeaderCount				= new Integer			( "SubLeaderCount",				this);
				MaxNoticeLength				= new Integer			( "MaxNoticeLength",			this);
				MaxReadNoticeCount			= new Integer			( "MaxReadNoticeCount",			this);
				ReJoinWaitTime				= new Integer			( "ReJoinWaitTime",				this);
				AgitPlaceCode					= new Text			( "AgitPlaceCode",					this);
				NotConnectChangeLeaderDay	= new Integer			( "NotConnectChangeLeaderDay",	this);
				NotConnectChangeLeaderHour	= new Integer			( "NotConnectChangeLeaderHour",	this);
			}
			
			/// <summary>
			/// The base constructor ties the group to the parent flyweight, so Money, Cash and
			/// PreQuest are read as parts of Create.
			/// </summary>
			public class CreateSub : SubFlyweight
			{
				public Integer			Money;
				public Integer			Cash;
				public Elements<PreQuestElement>	PreQuest;

        
				public CreateSub(string name, AFlyweight flyweight) : base (name, flyweight)
				{
					Money = new Integer("Money", this);
					Cash = new Integer("Cash", this);
					PreQuest = new Elements<PreQuestElement>("PreQuest", this);
				}
				
				/// <summary>
				/// One entry of the PreQuest list; its Code column holds a code from the quest Task
				/// table.
				/// </summary>
				public class PreQuestElement : AElement
				{
					/// <summary>
					/// Bound to the Code column and kept private, so callers get the resolved Task
					/// entry through the Code property instead.
					/// </summary>
					private ParentCodeRef<Task.Flyweight>      ToolkitCode;
					
					public PreQuestElement()
					{
						ToolkitCode	= new ParentCodeRef<Task.Flyweight>("Code", this);
					}
          Task.BinaryFlyweight code;
					public Task.BinaryFlyweight		Code
					{
						get
						{
							if (code == null)
							{
								// Resolved on first access and cached; a null result is not
								// cached, so a failed lookup is retried on every access.
								code = Task.Static.Instance.BinaryParentContainer.SearchCode(ToolkitCode.Value);
							}
							
							return code;
						}
					}
				}
			}		
		}		
		
		/// <summary>
		/// The load and link hooks do nothing; validation is the step where the single row is
		/// published.
		/// </summary>
		private class Extend : IExtend
		{
			public Extend()
			{
			}
			
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{ 
				
			}
			
			public void OnAfterLink()
			{
			}
			
			public void OnAfterValidate()
			{
				// Every row is visited, so with exactly one row Condition ends up holding it, and
				// with no rows it stays null.
				foreach (var it in Static.Instance.Container)
				{
					Flyweight skillFlyweight = it as Flyweight;
				
					// A second row fails validation; the later row still replaces Condition
					// afterwards.
					if(Static.Instance.Condition != null)
					{
						Swift.Infra.NSheet.Static.Error.ValidateFail("Duplicate Guild Condition");
					}
				
					Static.Instance.Condition = skillFlyweight;					
				}
			}
			
		}
		
		/// <summary>
		/// A facade over the rows, created once as a static instance with the Extend hooks
		/// attached.
		/// </summary>
		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{				
				// Stays null until validation runs; reading it before tables load gives null.
				Condition = null;				
			}
			
			private static Static instance = new Static();
			public static Static Instance { get{ return instance; } }
			public Flyweight Condition
			{
				get;
				set;
			}
		}
	}
}
