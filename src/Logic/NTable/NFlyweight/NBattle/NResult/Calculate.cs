/*
 * Describes one calculate entry of a battle result table: a Type chosen from a strategy register,
 * plus optional sub-records such as attack, buff, heal, shot, wave shot, servant and totem. Each
 * sub-record is built with its column name and this object as parent, and is marked nullable, so a
 * row may fill only some of them. After a row loads, OnAfterLoad turns text columns (Shot.Target,
 * Shot.Type, Indirect.Target and each Optional Condition) into enum fields and reports unknown
 * strings through ValueLoadFail. OnAfterLink then copies per-Order hit TimeLength values from this
 * entry into the Result flyweights referenced by Indirect, Shot and WaveShot, and it parses the
 * HitStayAir condition. The eCondition, eTarget and eType fields hold parsed values only after
 * those hooks have run.
 */
using System;
using System.Collections.Generic;


namespace Logic.NTable.NFlyweight.NBattle.NResult
{
	using NSheet = Swift.Infra.NSheet;
	using NFlyweight = Swift.Infra.NFlyweight;

	using NSubFlyweight = Logic.NTable.NSubFlyweight;
	using NOption = NTable.NSubFlyweight.Option.Type;
	using NDummy = NTable.NFlyweight.NDummy;

	/// <summary>
	/// Type is resolved against Result.Static.Instance.CalculateTypeRegister, so its value must
	/// name a strategy registered there. Every other field is a sub-record whose Null flag the
	/// hooks below test before reading it.
	/// </summary>
	public class Calculate : Swift.Infra.NFlyweight.SubFlyweight {		public NFlyweight.StrategyRef Type; 
		/// <summary>
		/// Attack and MagicDebris reuse sub-flyweight types from NSubFlyweight. The remaining
		/// sub-records use the nested T-classes declared further down in this class.
		/// </summary>
		public NTable.NSubFlyweight.Attack.Flyweight Attack;  		public TBuff Buff; 
		public TConsumeServant ConsumeServant; 
		public THeal Heal; 
		public TIndirect Indirect; 
		public TRemoveBuff RemoveBuff; 
		public TRandomBuff RandomBuff; 
		public TRotationBuff RotationBuff; 
		public TServant Servant; 
		public TTotem Totem; 
		public TShot Shot; 
		public TSkipActivator SkipActivator; 
		public TTargetEffect TargetEffect; 
		public TWaveShot WaveShot; 
		public THitStayAir HitStayAir; 
		public NSubFlyweight.MagicDebris.Flyweight MagicDebris; 
		/// <summary>
		/// Every sub-record receives the column name it reads and this object as its parent.
		/// SetNullable is called on each one, so a row may leave any of them out, and the hooks
		/// only process those whose Null is false.
		/// </summary>
		public Calculate(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {			Type = new NFlyweight.StrategyRef("Type", this, Result.Static.Instance.CalculateTypeRegister);
			Attack = new NTable.NSubFlyweight.Attack.Flyweight("Attack", this); Attack.SetNullable();
			Buff=new TBuff("Buff", this); Buff.SetNullable(); 
			ConsumeServant=new TConsumeServant("ConsumeServant", this); ConsumeServant.SetNullable(); 
			Heal=new THeal("Heal", this); Heal.SetNullable(); 
			Indirect=new TIndirect("Indirect", this); Indirect.SetNullable(); 
			RemoveBuff=new TRemoveBuff("RemoveBuff", this); RemoveBuff.SetNullable(); 
			RandomBuff=new TRandomBuff("RandomBuff", this); RandomBuff.SetNullable(); 
			RotationBuff=new TRotationBuff("RotationBuff", this); RotationBuff.SetNullable(); 
			Servant=new TServant("Servant", this); Servant.SetNullable(); 
			Totem=new TTotem("Totem", this); Totem.SetNullable(); 
			Shot=new TShot("Shot", this); Shot.SetNullable(); 
			SkipActivator=new TSkipActivator("SkipActivator", this); SkipActivator.SetNullable(); 
			TargetEffect=new TTargetEffect("TargetEffect", this); TargetEffect.SetNullable(); 
			WaveShot=new TWaveShot("WaveShot", this); WaveShot.SetNullable(); 
			HitStayAir=new THitStayAir("HitStayAir", this); HitStayAir.SetNullable(); 
			MagicDebris = new NSubFlyweight.MagicDebris.Flyweight("MagicDebris", this); MagicDebris.SetNullable();
		}public void OnAfterLoad(string prefix, Dictionary<string, string> row) {
			// Condition text is converted here so later code can compare eCondition enums instead
			// of strings. A GetBoolean result at or beyond EBoolean.__MAX__ counts as an unknown
			// condition and is reported through ValueLoadFail. The prefix and row parameters are
			// not read by this method.
			if(!RandomBuff.Null) {
				// An empty Optional list leaves nothing to parse and raises no error.
				foreach(var element in RandomBuff.Optional) {
					element.eCondition = NSubFlyweight.Option.GetBoolean(element.Condition.Value);
					if(element.eCondition>=NOption.EBoolean.__MAX__) NSheet.Static.Error.ValueLoadFail("Wrong Shot OptionalCondition : " + element.Condition.Value);
				}
			}
			if(!Servant.Null) {
				foreach(var element in Servant.Optional) {
					element.eCondition = NSubFlyweight.Option.GetBoolean(element.Condition.Value);
					if(element.eCondition>=NOption.EBoolean.__MAX__) NSheet.Static.Error.ValueLoadFail("Wrong Shot OptionalCondition : " + element.Condition.Value);
				}
			}
			// Target must match one of the five ETarget names exactly, and string Equals is
			// ordinal and case-sensitive, so "actor" is reported as a wrong target. If no branch
			// matches, eTarget is not assigned here and keeps its initializer value None unless
			// ValueLoadFail stops loading.
			if(!Shot.Null) {
				if(Shot.Target.Value.Equals("None")) Shot.eTarget = NResult.Calculate.TShot.ETarget.None;
				else if(Shot.Target.Value.Equals("Actor")) Shot.eTarget = NResult.Calculate.TShot.ETarget.Actor;
				else if(Shot.Target.Value.Equals("Position")) Shot.eTarget = NResult.Calculate.TShot.ETarget.Position;
				else if(Shot.Target.Value.Equals("ActorGroundPosition")) Shot.eTarget = NResult.Calculate.TShot.ETarget.ActorGroundPosition;
				else if(Shot.Target.Value.Equals("Target")) Shot.eTarget = NResult.Calculate.TShot.ETarget.Target;
				else NSheet.Static.Error.ValueLoadFail("Wrong Shot Target Type : " + Shot.Target.Value);

				// TShot's constructor gives Type the default "Normal", which this chain maps to
				// EType.Normal. Any string outside the four EType names is reported, and eType
				// keeps its initializer value Normal unless ValueLoadFail stops loading.
				if(Shot.Type.Value.Equals("Normal")) Shot.eType = NResult.Calculate.TShot.EType.Normal;
				else if(Shot.Type.Value.Equals("Linked")) Shot.eType = NResult.Calculate.TShot.EType.Linked;
				else if(Shot.Type.Value.Equals("LimitedAttack")) Shot.eType = NResult.Calculate.TShot.EType.LimitedAttack;
				else if(Shot.Type.Value.Equals("Curved")) Shot.eType = NResult.Calculate.TShot.EType.Curved;
				else NSheet.Static.Error.ValueLoadFail("Wrong Shot Type : " + Shot.Type.Value);

				foreach(var element in Shot.Optional) {
					element.eCondition = NSubFlyweight.Option.GetBoolean(element.Condition.Value);
					if(element.eCondition>=NOption.EBoolean.__MAX__) NSheet.Static.Error.ValueLoadFail("Wrong Shot OptionalCondition : " + element.Condition.Value);
				}
			}
			// This uses the same five-way, case-sensitive mapping as Shot.Target, but writes into
			// TIndirect's own ETarget enum. TIndirect has no Type column to parse.
			if(!Indirect.Null) {
				if(Indirect.Target.Value.Equals("None")) Indirect.eTarget = NResult.Calculate.TIndirect.ETarget.None;
				else if(Indirect.Target.Value.Equals("Actor")) Indirect.eTarget = NResult.Calculate.TIndirect.ETarget.Actor;
				else if(Indirect.Target.Value.Equals("Position")) Indirect.eTarget = NResult.Calculate.TIndirect.ETarget.Position;
				else if(Indirect.Target.Value.Equals("ActorGroundPosition")) Indirect.eTarget = NResult.Calculate.TIndirect.ETarget.ActorGroundPosition;
				else if(Indirect.Target.Value.Equals("Target")) Indirect.eTarget = NResult.Calculate.TIndirect.ETarget.Target;
				else NSheet.Static.Error.ValueLoadFail("Wrong Indirect Target Type : " + Indirect.Target.Value);
			}
		}		public void OnAfterLink(Result.Flyweight flyweight) {
			// Each Hit on the Result flyweight referenced by Indirect is looked up by Order in
			// this entry's Hit list, and the matching TimeLength is written into the result hit.
			// Timing set on this entry therefore overrides the referenced result's hits. Every
			// result hit needs a matching Order, or ValueLoadFail is called. Activator hits with
			// no counterpart are ignored. The flyweight parameter is not read.
			if(!Indirect.Null) {
				// Indirect.Result is not marked nullable in TIndirect, and the flyweight it holds
				// is used directly.
				var result = Indirect.Result.Flyweight;
				foreach(var elementResult in result.Hit) {
					bool IsSameOrder = false;
					// The inner loop does not stop at a match, so if two activator hits share an
					// Order, the later one's TimeLength wins. For example, result hits with Order
					// 1 and 2 and activator hits {Order 1, TimeLength 300} and {Order 2,
					// TimeLength 500} leave the result hits with 300 and 500. A result hit with
					// Order 3 would report the error.
					foreach(var element in Indirect.Hit) {
					    if(element.Order.Value == elementResult.Order.Value) {
							IsSameOrder = true;
							elementResult.TimeLength = element.TimeLength.Value;
						}
					}
					if(!IsSameOrder) NSheet.Static.Error.ValueLoadFail("Not Same Indirect Result Hit Activator Hit");
				}
			}

			// This applies the same Order matching as for Indirect, this time between
			// Shot.Result's hits and Shot.Hit. The Result references inside MultiResult are not
			// touched here.
			if(!Shot.Null) {
				var result = Shot.Result.Flyweight;
				foreach(var elementResult in result.Hit) {
					bool IsSameOrder = false;
					foreach(var element in Shot.Hit) {
					    if(element.Order.Value == elementResult.Order.Value) {
							IsSameOrder = true;
							elementResult.TimeLength = element.TimeLength.Value;
						}
					}
					if(!IsSameOrder) NSheet.Static.Error.ValueLoadFail("Not Same Shot Result Hit Activator Hit");
				}
			}

			// WaveShot carries two result references with separate hit lists. WaveResult hits are
			// matched against WaveHit, and EndResult hits are matched against EndHit.
			if(!WaveShot.Null) {
				var result = WaveShot.WaveResult.Flyweight;
				foreach(var elementResult in result.Hit) {
					bool IsSameOrder = false;
					foreach(var element in WaveShot.WaveHit) {
					    if(element.Order.Value == elementResult.Order.Value) {
							IsSameOrder = true;
							elementResult.TimeLength = element.TimeLength.Value;
						}
					}
					if(!IsSameOrder) NSheet.Static.Error.ValueLoadFail("Not Same WaveShot WaveResult Hit Activator Hit");
				}
				
				var endResult = WaveShot.EndResult.Flyweight;
				// EndResult is marked nullable in TWaveShot's constructor, so a wave shot without
				// an end result skips this second matching entirely.
				if(endResult != null) {
					foreach(var elementEndResult in endResult.Hit) {
						bool IsSameOrder = false;
						foreach(var element in WaveShot.EndHit) {
						    if(element.Order.Value == elementEndResult.Order.Value) {
								IsSameOrder = true;
								elementEndResult.TimeLength = element.TimeLength.Value;
							}
						}
						if(!IsSameOrder) NSheet.Static.Error.ValueLoadFail("Not Same WaveShot EndResult Hit Activator Hit");
					}
				}
			}
			
			// HitStayAir's single Optional condition is parsed in this link hook rather than in
			// OnAfterLoad with the other conditions. The check here reports only a result equal to
			// EBoolean.__MAX__.
			if(!HitStayAir.Null) {
				HitStayAir.Optional.eCondition = NSubFlyweight.Option.GetBoolean(HitStayAir.Optional.Condition.Value);
				if(HitStayAir.Optional.eCondition == NOption.EBoolean.__MAX__) 
					NSheet.Static.Error.ValueLoadFail("Wrong HitStayAir Condition : " + HitStayAir.Optional.Condition.Value);
			}
		}public void OnAfterValidate(Result.Flyweight flyweight) {
		} 
		/// <summary>
		/// Pairs a TimeLength with a reference to one Buff flyweight.
		/// </summary>
		public class TBuff : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer TimeLength; 
			public NFlyweight.CodeRef<Buff.Flyweight> Flyweight; 
			public TBuff(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				TimeLength = new NFlyweight.Integer("TimeLength", this);
				Flyweight = new NFlyweight.CodeRef<Buff.Flyweight>("Flyweight", this);
			}
		} 
		/// <summary>
		/// Holds only an integer HealthPercent column. Nothing in this class reads it or checks its
		/// range.
		/// </summary>
		public class TConsumeServant : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer HealthPercent; 
			public TConsumeServant(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				HealthPercent = new NFlyweight.Integer("HealthPercent", this);
			}
		} 
		public class THeal : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer Health; 
			public NFlyweight.Integer HealthPercent; 
			public NFlyweight.Integer Mana; 
			public NFlyweight.Integer ManaPercent; 
			/// <summary>
			/// Relative is a strategy resolved through Result.Static.Instance.RelativeRegister
			/// rather than free text.
			/// </summary>
			public NFlyweight.StrategyRef Relative; 
			public NFlyweight.Bool IgnoreHealToDamage; 
			public THeal(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				Health = new NFlyweight.Integer("Health", this);
				HealthPercent = new NFlyweight.Integer("HealthPercent", this);
				Mana = new NFlyweight.Integer("Mana", this);
				ManaPercent = new NFlyweight.Integer("ManaPercent", this);
				Relative = new NFlyweight.StrategyRef("Relative", this, Result.Static.Instance.RelativeRegister);
				IgnoreHealToDamage = new NFlyweight.Bool("IgnoreHealToDamage", this);
				
				// The four heal amounts default to 0, Relative to "All" and IgnoreHealToDamage to
				// false, so a row can set only the amounts it needs.
				Health.SetDefault(0); HealthPercent.SetDefault(0); Mana.SetDefault(0); ManaPercent.SetDefault(0); Relative.SetDefault("All"); IgnoreHealToDamage.SetDefault(false);
			}
		} 
		/// <summary>
		/// The Target text is mapped to eTarget in OnAfterLoad. Hit supplies per-Order TimeLength
		/// values that OnAfterLink copies onto the referenced Result's hits.
		/// </summary>
		public class TIndirect : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.CodeRef<Result.Flyweight> Result; 
			/// <summary>
			/// eTarget starts as None and is overwritten only when OnAfterLoad recognises Target.
			/// </summary>
			public NFlyweight.Text Target;  			public enum ETarget { None, Actor, Position, ActorGroundPosition, Target, } public ETarget eTarget = NResult.Calculate.TIndirect.ETarget.None; 
			public NFlyweight.Integer TimeLength; 
			public NFlyweight.Integer ResultTimeLength; 
			public NFlyweight.Integer Effect; 						public NFlyweight.Elements<HitElement> Hit; 
			public TIndirect(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				Result = new NFlyweight.CodeRef<Result.Flyweight>("Result", this);
				Target = new NFlyweight.Text("Target", this);
				TimeLength = new NFlyweight.Integer("TimeLength", this);
				ResultTimeLength = new NFlyweight.Integer("ResultTimeLength", this);
				Effect = new NFlyweight.Integer("Effect", this);
				Hit = new NFlyweight.Elements<HitElement>("Hit", this);
			}
			
			/// <summary>
			/// Order is the key matched against the referenced result's hit Order, and TimeLength
			/// is the value copied across on a match.
			/// </summary>
			public class HitElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Integer Order; 
				public NFlyweight.Integer TimeLength; 
				public HitElement() {					Order = new NFlyweight.Integer("Order", this);
					TimeLength = new NFlyweight.Integer("TimeLength", this);
				}
			}
		} 
		/// <summary>
		/// Holds a list of Exchange rows, each pairing a StackCount with a Result reference.
		/// </summary>
		public class TRemoveBuff : Swift.Infra.NFlyweight.SubFlyweight {									 
			public NFlyweight.Elements<ExchangeElement> Exchange; 
			public TRemoveBuff(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				Exchange = new NFlyweight.Elements<ExchangeElement>("Exchange", this);
			}

			public class ExchangeElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Integer StackCount; 
				public NFlyweight.CodeRef<Result.Flyweight> Result; 
				public ExchangeElement() {					StackCount = new NFlyweight.Integer("StackCount", this);
					Result = new NFlyweight.CodeRef<Result.Flyweight>("Result", this);
				}
			}
		} 
		/// <summary>
		/// Holds a TimeLength plus a list of Buff flyweight references.
		/// </summary>
		public class TRotationBuff : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer TimeLength; 
			public NFlyweight.Elements<BuffElement> Buff; 
			public TRotationBuff(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				TimeLength = new NFlyweight.Integer("TimeLength", this);
				Buff = new NFlyweight.Elements<BuffElement>("Buff", this);
			}

			public class BuffElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.CodeRef<Buff.Flyweight> Flyweight; 
				public BuffElement() {					Flyweight = new NFlyweight.CodeRef<Buff.Flyweight>("Flyweight", this);
				}
			}
		} 
		/// <summary>
		/// Has both a Buff list and a single BuffFlyweight reference. Its Optional conditions are
		/// parsed in OnAfterLoad.
		/// </summary>
		public class TRandomBuff : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer TimeLength; 
			public NFlyweight.Elements<BuffElement> Buff; 
			public NFlyweight.CodeRef<Buff.Flyweight> BuffFlyweight; 
			public NFlyweight.Elements<OptionalElement>  Optional;
			public TRandomBuff(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				TimeLength = new NFlyweight.Integer("TimeLength", this);
				Buff = new NFlyweight.Elements<BuffElement>("Buff", this);
				BuffFlyweight = new NFlyweight.CodeRef<Buff.Flyweight>("BuffFlyweight", this);
				Optional = new NFlyweight.Elements<OptionalElement>("Optional", this);
			}
			
			public class BuffElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.CodeRef<Buff.Flyweight> Flyweight; 
				public BuffElement() {					Flyweight = new NFlyweight.CodeRef<Buff.Flyweight>("Flyweight", this);
				}
			}
			
			/// <summary>
			/// Condition is the raw column text. eCondition is not a column and is set only by
			/// OnAfterLoad from Condition.
			/// </summary>
			public class OptionalElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Text Condition; 
				public NTable.NSubFlyweight.Option.Type.EBoolean eCondition;
				public OptionalElement() {					Condition = new NFlyweight.Text("Condition", this);
				}
			}
		} 
		/// <summary>
		/// Holds a TimeLength, a Count, a list of Dummy references and Optional conditions.
		/// OnAfterLoad parses those conditions.
		/// </summary>
		public class TServant : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer TimeLength; 
			public NFlyweight.Integer Count; 
			public NFlyweight.Elements<DummyElement> Dummy; 
			public NFlyweight.Elements<OptionalElement>  Optional;
			public TServant(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				TimeLength = new NFlyweight.Integer("TimeLength", this);
				Count = new NFlyweight.Integer("Count", this);
				Dummy = new NFlyweight.Elements<DummyElement>("Dummy", this);
				Optional = new NFlyweight.Elements<OptionalElement>("Optional", this);
			}
			
			public class DummyElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.CodeRef<NDummy.Dummy.Flyweight> DummyRef; 
				/// <summary>
				/// The field is named DummyRef, but it reads the column named "Flyweight".
				/// </summary>
				public DummyElement() {					DummyRef = new NFlyweight.CodeRef<NDummy.Dummy.Flyweight>("Flyweight", this);
				}
			}
			
			/// <summary>
			/// Same shape as TRandomBuff's OptionalElement. eCondition is filled by OnAfterLoad.
			/// </summary>
			public class OptionalElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Text Condition; 
				public NTable.NSubFlyweight.Option.Type.EBoolean eCondition;
				public OptionalElement() {					Condition = new NFlyweight.Text("Condition", this);
				}
			}
		} 
		/// <summary>
		/// References one Dummy flyweight. CloneOffset lists OffsetSub rows, each carrying only an
		/// X integer.
		/// </summary>
		public class TTotem : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer TimeLength; 
			public NFlyweight.CodeRef<NDummy.Dummy.Flyweight> Dummy; 
			public NFlyweight.Elements<OffsetSub> CloneOffset; 
			public TTotem(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				TimeLength = new NFlyweight.Integer("TimeLength", this);
				Dummy = new NFlyweight.CodeRef<NDummy.Dummy.Flyweight>("Dummy", this);
				CloneOffset = new NFlyweight.Elements<OffsetSub>("CloneOffset", this);
			}
			
			public class OffsetSub : Swift.Infra.NFlyweight.AElement  {				public NFlyweight.Integer X; 
				public OffsetSub() {					X = new NFlyweight.Integer("X", this);
				}
			}
		} 
		/// <summary>
		/// Target and Type are raw text columns whose enum forms, eTarget and eType, are filled by
		/// OnAfterLoad. Hit is matched by Order against the referenced Result in OnAfterLink.
		/// </summary>
		public class TShot : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.CodeRef<Result.Flyweight> Result; 
			public NFlyweight.Integer ResultEffect; 
			public NFlyweight.Text Target;  			public enum ETarget { None, Actor, Position, ActorGroundPosition, Target, } public ETarget eTarget = NResult.Calculate.TShot.ETarget.None; 
			/// <summary>
			/// eType starts as Normal, the same value the Type column defaults to below.
			/// </summary>
			public NFlyweight.Text Type;  			public enum EType { Normal, Linked, LimitedAttack, Curved } public EType eType = NResult.Calculate.TShot.EType.Normal; 
			public NFlyweight.Integer Speed; 
			public NFlyweight.Integer Effect; 						public NFlyweight.Elements<HitElement> Hit; 
			public NFlyweight.Integer LimitAttackCount; 
			public NFlyweight.Integer LinkCount; 
			public NFlyweight.Elements<OptionalElement>  Optional;
			public NFlyweight.Elements<MultiResultElement>  MultiResult;
			public NFlyweight.Bool UseEmpty; 
			public NFlyweight.Bool UseCurvedReturn; 
			public NFlyweight.Integer CurvedReturnMaxHeight; 
			public NFlyweight.Bool UseAssassinsMarkShot; 
			public TShot(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				Result = new NFlyweight.CodeRef<Result.Flyweight>("Result", this);
				ResultEffect = new NFlyweight.Integer("ResultEffect", this);
				Target = new NFlyweight.Text("Target", this);
				Speed = new NFlyweight.Integer("Speed", this);
				Effect = new NFlyweight.Integer("Effect", this);
				Hit = new NFlyweight.Elements<HitElement>("Hit", this);
				Type = new NFlyweight.Text("Type", this);
				LimitAttackCount = new NFlyweight.Integer("LimitAttackCount", this);
				LinkCount = new NFlyweight.Integer("LinkCount", this);
				Optional = new NFlyweight.Elements<OptionalElement>("Optional", this);
				MultiResult = new NFlyweight.Elements<MultiResultElement>("MultiResult", this);
				UseEmpty = new NFlyweight.Bool("UseEmpty", this);
				UseCurvedReturn = new NFlyweight.Bool("UseCurvedReturn", this);
				CurvedReturnMaxHeight = new NFlyweight.Integer("CurvedReturnMaxHeight", this);
				UseAssassinsMarkShot = new NFlyweight.Bool("UseAssassinsMarkShot", this);
				// Type is constructed after Hit but before the counts; its default "Normal" is
				// what OnAfterLoad maps when no other value is present.
				Type.SetDefault("Normal");
				
				// The counts and ResultEffect default to 0 and UseEmpty to true. The curved-return
				// options and UseAssassinsMarkShot are off by default.
				LimitAttackCount.SetDefault(0); LinkCount.SetDefault(0); ResultEffect.SetDefault(0); UseEmpty.SetDefault(true);
				UseCurvedReturn.SetDefault(false);
				CurvedReturnMaxHeight.SetDefault(0);
				UseAssassinsMarkShot.SetDefault(false);
			}

			/// <summary>
			/// Order is matched against Shot.Result's hit Order in OnAfterLink, and TimeLength is
			/// copied onto the result hit.
			/// </summary>
			public class HitElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Integer Order; 
				public NFlyweight.Integer TimeLength; 
				public HitElement() {					Order = new NFlyweight.Integer("Order", this);
					TimeLength = new NFlyweight.Integer("TimeLength", this);
				}
			}
			
			/// <summary>
			/// Condition is the raw text. eCondition is set from it by OnAfterLoad and reported if
			/// it reaches EBoolean.__MAX__.
			/// </summary>
			public class OptionalElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Text Condition; 
				public NTable.NSubFlyweight.Option.Type.EBoolean eCondition;
				public OptionalElement() {					Condition = new NFlyweight.Text("Condition", this);
				}
			}
			
			/// <summary>
			/// Pairs a TargetCount with its own Result reference. These results take no part in the
			/// Order matching in OnAfterLink.
			/// </summary>
			public class MultiResultElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Integer TargetCount; 
				public NFlyweight.CodeRef<Result.Flyweight> Result; 
				public MultiResultElement() {					TargetCount = new NFlyweight.Integer("TargetCount", this);
					Result = new NFlyweight.CodeRef<Result.Flyweight>("Result", this);
				}
			}
		} 
		/// <summary>
		/// The two result references, WaveResult and EndResult, each have their own hit list
		/// (WaveHit and EndHit) for OnAfterLink's Order matching.
		/// </summary>
		public class TWaveShot : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.CodeRef<Result.Flyweight> WaveResult; 
			public NFlyweight.CodeRef<Result.Flyweight> EndResult; 						public NFlyweight.Elements<HitElement> WaveHit; 
			public NFlyweight.Elements<HitElement> EndHit; 
			public NFlyweight.Integer WaveDelayTimeLength; 
			public NFlyweight.Integer WaveResultTimeLength; 
			public NFlyweight.Integer EndResultTimeLength; 
			public NFlyweight.Integer Speed; 
			public NFlyweight.Integer Effect; 
			public NFlyweight.Bool Return; 
			public NFlyweight.Integer MaxHeight; 
			public NFlyweight.Integer BulletOffsetX; 
			public NFlyweight.Integer BulletOffsetY; 
			public TWaveShot(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				WaveResult = new NFlyweight.CodeRef<Result.Flyweight>("WaveResult", this);
				EndResult = new NFlyweight.CodeRef<Result.Flyweight>("EndResult", this);
				WaveHit = new NFlyweight.Elements<HitElement>("WaveHit", this);
				EndHit = new NFlyweight.Elements<HitElement>("EndHit", this);
				Speed = new NFlyweight.Integer("Speed", this);
				Effect = new NFlyweight.Integer("Effect", this);
				Return = new NFlyweight.Bool("Return", this);
				MaxHeight = new NFlyweight.Integer("MaxHeight", this);
				BulletOffsetX = new NFlyweight.Integer("BulletOffsetX", this);
				BulletOffsetY = new NFlyweight.Integer("BulletOffsetY", this);
				WaveDelayTimeLength = new NFlyweight.Integer("WaveDelayTimeLength", this);
				WaveResultTimeLength = new NFlyweight.Integer("WaveResultTimeLength", this);
				EndResultTimeLength = new NFlyweight.Integer("EndResultTimeLength", this);
				
				// Only EndResult is made nullable and only EndResultTimeLength gets a default (0).
				// No other column in this class gets a SetNullable or SetDefault call.
				EndResult.SetNullable();
				EndResultTimeLength.SetDefault(0);
			}

			/// <summary>
			/// Order is the matching key, and TimeLength is copied onto the WaveResult or EndResult
			/// hit with the same Order.
			/// </summary>
			public class HitElement : Swift.Infra.NFlyweight.AElement {				public NFlyweight.Integer Order; 
				public NFlyweight.Integer TimeLength; 
				public HitElement() {					Order = new NFlyweight.Integer("Order", this);
					TimeLength = new NFlyweight.Integer("TimeLength", this);
				}
			}
		} 
		/// <summary>
		/// Holds a single reference to a Skill flyweight.
		/// </summary>
		public class TSkipActivator : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.CodeRef<NSkill.Skill.Flyweight> SkillCode; 
			public TSkipActivator(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				SkillCode = new NFlyweight.CodeRef<NSkill.Skill.Flyweight>("SkillCode", this);
			}
		} 
		/// <summary>
		/// Holds a single integer Effect column.
		/// </summary>
		public class TTargetEffect : Swift.Infra.NFlyweight.SubFlyweight {			public NFlyweight.Integer Effect; 
			public TTargetEffect(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {				Effect = new NFlyweight.Integer("Effect", this);
			}
		} 
		/// <summary>
		/// Unlike the Optional lists elsewhere, Optional here is a single nested sub-record, whose
		/// eCondition is filled in OnAfterLink.
		/// </summary>
		public class THitStayAir : Swift.Infra.NFlyweight.SubFlyweight {
			public TOptional Optional;
			public class TOptional : Swift.Infra.NFlyweight.SubFlyweight {
				public NFlyweight.Text Condition; 
				/// <summary>
				/// Set only in OnAfterLink from Condition. It stays at the enum's default value
				/// until then.
				/// </summary>
				public NOption.EBoolean eCondition;
				public TOptional(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {
					Condition = new NFlyweight.Text("Condition", this);
				}
			}
			public NFlyweight.Integer StayTimeLength; 
			public THitStayAir(string name, NFlyweight.AFlyweight flyweight) : base(name, flyweight) {
				Optional = new TOptional("Optional", this);
				StayTimeLength = new NFlyweight.Integer("StayTimeLength", this);
			}
		} 
	}
}
