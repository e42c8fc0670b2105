/*
 * Describes the GuildGuardian sheet. Each flyweight is one guardian level, with its experience
 * cap, tribute count and experience, money requirement, optional reward and thumbnail, and all
 * lookups go through the shared Static.Instance facade. The Extend hooks are all empty, so rows
 * are used exactly as they were loaded and linked.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;
using Logic.NTable.NFlyweight.NReward;

namespace Logic.NTable.NFlyweight.NGuild
{
	/// <summary>
	/// One row per guardian level, found by Level.
	/// </summary>
	public class Guardian
	{
		[Flyweight("GuildGuardian")]
		public class Flyweight : AFlyweight
		{
			public Index				Level;
			public Integer			MaxExp;
			public Integer			TributeCount;
			public Integer			TributeExp;
			public Integer			RequireMoney;
			/// <summary>
			/// Nullable, so a level may grant no reward.
			/// </summary>
			public CodeRef<Reward.Flyweight>				Reward;
			public Text ThumbnailName;


			public Flyweight() : base()
			{
				Level				= new Index			( "Level",		this);
				MaxExp				= new Integer		( "MaxExp",		this);
				TributeCount		= new Integer		( "TributeCount", this);
				TributeExp			= new Integer		( "TributeExp", this);
				RequireMoney		= new Integer		( "RequireMoney", this);
				Reward				= new CodeRef<Reward.Flyweight>( "Reward", this);
				ThumbnailName = new Text("ThumbnailName", this);
				// Called only after the CodeRef exists, so this call has to stay below its
				// construction.
				Reward.SetNullable();
			}
		}		
		
		/// <summary>
		/// These are the hooks passed to the facade; none of them changes the rows.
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

			}
			
		}
		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
			}
			
			private static Static instance = new Static();
			/// <summary>
			/// Shared table instance used for all guardian lookups.
			/// </summary>
			public static Static Instance { get{ return instance; } }
		}
	}
}
