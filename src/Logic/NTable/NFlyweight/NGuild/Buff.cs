/*
 * Loads guild buff rows and links them into upgrade chains. Each row may name, through
 * GuildUpdateBuff, the row it upgrades to. OnAfterLink turns those references into next and prev
 * pointers, and OnAfterValidate walks the pointers to record for every row the first row of its
 * chain (root) and the last (tail), so it depends on what OnAfterLink set. A passive section
 * carries an Option that is loaded by hand in OnAfterLoad, and only when the passive is enabled.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;
using Logic.NTable.NSubFlyweight;
using Logic.NTable.NFlyweight.NBattle;

namespace Logic.NTable.NFlyweight.NGuild
{
	public class Buff
	{
		public class GuildBuff : SubFlyweight
		{		
			public CodeRef<NBattle.Buff.Flyweight>			Code;

			public GuildBuff(string name, AFlyweight flyweight) : base (name, flyweight)
			{
				Code			= new CodeRef<NBattle.Buff.Flyweight>("Code", this);
				// Nullable, so a row may leave its battle buff code empty.
				Code.SetNullable();
			}			
		}				

		public class GuildPassive : SubFlyweight
		{
			public Bool Enable;

			public Option					Option;
			
			public Integer			IncreaseGuildMember;
			public Integer			ShopDiscountPercent;

			public GuildPassive(string name, AFlyweight flyweight) : base (name, flyweight)
			{
				Enable				= new Bool("Enable", this);
				IncreaseGuildMember	= new Integer("IncreaseGuildMember", this);
				ShopDiscountPercent	= new Integer("ShopDiscountPercent", this);

				// Option is created without a name or owner, unlike the other fields, and is
				// filled only by the explicit Load call in OnAfterLoad.
				Option				= new Option();

				Enable.SetDefault(false);
				IncreaseGuildMember.SetDefault(0);
				ShopDiscountPercent.SetDefault(0);
			}			
		}
		
		[Flyweight("GuildBuff")]
		public class Flyweight : AFlyweight
		{
			public Code				code;
			public Index			Index;				// 단계
			public Integer			PCLevel;			// PC 개방 레벨 제한
			public Integer			Crystal;			// 요구 크리스탈의 양
			public Bool				CrystalSkill;		// 크리스탈 스킬에 포함되어 있는지 여부
			public Integer			TimeLength;			// 적용 시간	

			public GuildBuff		guildBuff;				// 길드 버프 옵션
			public GuildPassive 	guildPassive;			// 길드 패시브 옵션

			public CodeRef<Flyweight>	guildUpdateBuff;	// 업그레이드할 길드버프
			public Text IconName;
			public Text					Language;					// 언어셋
			public CoolTime.Flyweight   CoolTime;

			public Text					CurrentLevel;
			public Text					ActiveTarget;
			public Text					BuffTimeLength;
			public Text					IndividualTimeLength;
			public Text					DropMoney;
			public Text					Experience;
			public Text					DamageIncreasePermill;
			public Text					SpeedPerMill;
			public Text					ShopIncreasement;
			public Text					GuildIncrease;
			
			public bool				root;
			public Flyweight		rootFlyweight;
			public Flyweight		prevFlyweight;
			public Flyweight		nextFlyweight;
			
			public bool				tail;
			public Flyweight		tailFlyweight;
			
			public Flyweight() : base()
			{
				code				= new Code				("Code",			this);
				Index				= new Index				("Index",			this);
				PCLevel				= new Integer			("PCLevel",		this);
				Crystal				= new Integer			("Crystal",		this);
				CrystalSkill		= new Bool				("CrystalSkill",	this);
				TimeLength			= new Integer			("TimeLength",		this);
				
				guildBuff			= new GuildBuff			("GuildBuff",		this);
				guildPassive		= new GuildPassive		("GuildPassive",	this);
				guildUpdateBuff		= new CodeRef<Flyweight>("GuildUpdateBuff",	this);
				IconName			= new Text				("IconName",		this);
				Language			= new Text				("Language",		this);
				CoolTime			= new CoolTime.Flyweight("CoolTime", this);

				// These ten text fields are loaded under the names GuildBuffDescription1 to
				// GuildBuffDescription10, not their field names, and default to the empty string.
				CurrentLevel		= new Text				("GuildBuffDescription1", this);
				ActiveTarget		= new Text				("GuildBuffDescription2", this);
				BuffTimeLength		= new Text				("GuildBuffDescription3", this);
				IndividualTimeLength= new Text				("GuildBuffDescription4", this);
				DropMoney			= new Text				("GuildBuffDescription5", this);
				Experience			= new Text				("GuildBuffDescription6", this);
				DamageIncreasePermill=new Text				("GuildBuffDescription7", this);
				SpeedPerMill		= new Text				("GuildBuffDescription8", this);
				ShopIncreasement	= new Text				("GuildBuffDescription9", this);
				GuildIncrease		= new Text				("GuildBuffDescription10", this);
				guildUpdateBuff.SetNullable();
				
				TimeLength.SetDefault(0);

				CurrentLevel.SetDefault(string.Empty);
				ActiveTarget.SetDefault(string.Empty);
				BuffTimeLength.SetDefault(string.Empty);
				IndividualTimeLength.SetDefault(string.Empty);
				DropMoney.SetDefault(string.Empty);
				Experience.SetDefault(string.Empty);
				DamageIncreasePermill.SetDefault(string.Empty);
				SpeedPerMill.SetDefault(string.Empty);
				ShopIncreasement.SetDefault(string.Empty);
				GuildIncrease.SetDefault(string.Empty);
			}
		}		
		
		private class Extend : IExtend
		{
			public Extend()
			{
			}
			
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
				Flyweight activeSkill = flyweight as Flyweight;

				// Passive options are read from the raw row with the GuildPassive. prefix. They
				// are left unloaded when Enable is false, which is its default.
				if (activeSkill.guildPassive.Enable.Value)
				{
					activeSkill.guildPassive.Option.Load("GuildPassive.", row);
				}
			}
			
			public void OnAfterLink()
			{
				foreach (var it in Static.Instance.Container)
				{
					Flyweight skillFlyweight = it as Flyweight;
					// The upgrade target becomes this row's next, and this row becomes the
					// target's prev. If two rows name the same target, the target's prev is
					// whichever of them the container yields last.
					Flyweight parent = skillFlyweight.guildUpdateBuff.Flyweight;
					
					if(parent == null) 
					{
						skillFlyweight.nextFlyweight = null;
					}
					else
					{
						skillFlyweight.nextFlyweight = parent;
						parent.prevFlyweight = skillFlyweight;
					}
				}
				
			}
			
			public void OnAfterValidate()
			{
				foreach (var it in Static.Instance.Container)
				{
					Flyweight skillFlyweight = it as Flyweight;
					
					Flyweight prevFlyweight = skillFlyweight.prevFlyweight;
					if(prevFlyweight == null)
					{
						// A row with no prev is the first step of its chain and is its own root.
						skillFlyweight.root = true;
						skillFlyweight.rootFlyweight = skillFlyweight;
					}
					else
					{
						Flyweight curFlyweight = skillFlyweight;
						// Walks back through prev, stopping early at a predecessor whose root is
						// already known and taking that root. For chain A to B to C visited in
						// that order, A is its own root, B finds A's root A, and C finds B's root
						// A in one step. The links must not form a loop, or this walk never ends.
						while (true)
						{
							if(curFlyweight.prevFlyweight == null)
								break;
								
							if(curFlyweight.prevFlyweight.rootFlyweight != null)
							{
								curFlyweight = curFlyweight.prevFlyweight.rootFlyweight;
								break;
							}
							
							curFlyweight = curFlyweight.prevFlyweight;
						}
						
						skillFlyweight.root = false;
						skillFlyweight.rootFlyweight = curFlyweight;
					}

					Flyweight nextFlyweight = skillFlyweight.nextFlyweight;
					if(nextFlyweight == null)
					{
						skillFlyweight.tail = true;
						skillFlyweight.tailFlyweight = skillFlyweight;
					}
					else
					{
						Flyweight curFlyweight = skillFlyweight;
						// Walks forward through next, but jumps to the tail already stored on the
						// current row's prev when there is one. For A to B to C visited in order,
						// A walks to C because no tail is known yet; B then takes A's tail C at
						// once; C has no next and is its own tail.
						for(; curFlyweight.nextFlyweight != null; curFlyweight = curFlyweight.nextFlyweight)
						{
							if(curFlyweight.prevFlyweight != null && curFlyweight.prevFlyweight.tailFlyweight != null)
							{
								curFlyweight = curFlyweight.prevFlyweight.tailFlyweight;
								break;
							}
						}
						
						skillFlyweight.tail = false;
						skillFlyweight.tailFlyweight = curFlyweight;
					}
				}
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
