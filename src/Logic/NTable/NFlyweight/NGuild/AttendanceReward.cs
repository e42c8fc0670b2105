/*
 * Declares the row shape of a guild attendance reward table: a code, an index, an attendance count
 * and a reward sub-structure. A Static facade singleton holds the rows, and its Extend hooks are
 * all empty.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NGuild
{
	public class AttendanceReward
	{
		[Flyweight("GuildAttendanceRewardItem")]
		public class Flyweight : AFlyweight
		{
			public Text			Code;
			public Index			Index;
			public Integer			Attendance;
			public Logic.NTable.NSubFlyweight.Reward.Flyweight			Reward;
			
			public Flyweight() : base()
			{
				Code				= new Text				( "Code",				this);
				Index				= new Index				( "Index",				this);
				Attendance			= new Integer			( "Attendance",				this);
				// Reward is a sub-flyweight built with a name and this row as owner, like the
				// scalar fields, rather than a code reference to another table.
				Reward				= new Logic.NTable.NSubFlyweight.Reward.Flyweight	( "Reward",				this);
				
			}
		}		
		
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
			public static Static Instance { get{ return instance; } }
		}
	}
}
