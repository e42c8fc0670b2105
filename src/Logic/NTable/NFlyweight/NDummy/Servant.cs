/*
 * Describes a servant's table data as an editable Flyweight and a binary BinaryFlyweight, linked
 * by matching Serialize and Deserialize. The stream holds, in order: a null flag, Actor, skill
 * sets, an optional MasterCopy block with its own null flag, an optional MasterPassiveAttack
 * block, Hover, BaseServant, FollowDistance, then change motion names. Flyweight.OnAfterLink
 * clears IsUserUseSkill along every linked skill chain. The binary side keeps skill references as
 * raw ushort indices, and GetChangeMotionName gives bounds-checked access to the motion names.
 */
namespace Logic.NTable.NFlyweight.NDummy
{
	using System;
	using System.Collections.Generic;
	using Logic.NTable.NFlyweight.NBattle.NSkill;
	using Logic.NTable.NSubFlyweight;
	using Swift.Infra.IO;
	using Swift.Infra.NFlyweight;
	public class Servant
	{
		public class Flyweight : SubFlyweight
		{
			public Actor.Flyweight Actor;
			public Elements<Servant.Flyweight.SkillSetElement> SkillSet;
			/// <summary>
			/// MasterCopy and MasterPassiveAttack are made nullable in the constructor; each is
			/// written with its own null flag.
			/// </summary>
			public Servant.Flyweight.MasterCopySub MasterCopy;
			public Servant.Flyweight.MasterPassiveAttackSub MasterPassiveAttack;
			public Bool Hover;
			public Bool BaseServant;
			public Integer FollowDistance;
			public Elements<Servant.Flyweight.ChangeMotionElement> ChangeMotion;
			public Flyweight(string name, AFlyweight flyweight)
				: base(name, flyweight)
			{
				this.Actor = new Actor.Flyweight("Actor", this);
				this.SkillSet = new Elements<Servant.Flyweight.SkillSetElement>("SkillSet", this);
				this.MasterCopy = new Servant.Flyweight.MasterCopySub("MasterCopy", this);
				this.MasterPassiveAttack = new Servant.Flyweight.MasterPassiveAttackSub("MasterPassiveAttack", this);
				this.Hover = new Bool("Hover", this);
				this.BaseServant = new Bool("BaseServant", this);
				this.FollowDistance = new Integer("FollowDistance", this);
				this.ChangeMotion = new Elements<Servant.Flyweight.ChangeMotionElement>("ChangeMotion", this);
				this.MasterCopy.SetNullable();
				this.MasterPassiveAttack.SetNullable();
				this.Hover.SetDefault(false);
				this.BaseServant.SetDefault(false);
				// Hover and BaseServant default to false, and FollowDistance defaults to 0.
				this.FollowDistance.SetDefault(0);
			}
			/// <summary>
			/// Walks each skill chain from the linked skill through nextFlyweight and clears
			/// IsUserUseSkill on every node; a null start skips the chain.
			/// </summary>
			public void OnAfterLink()
			{
				foreach (Servant.Flyweight.SkillSetElement skillSet in this.SkillSet)
				{
					foreach (Servant.Flyweight.SkillInfoElement skillInfo in skillSet.SkillInfo)
					{
						for (Skill.Flyweight flyweight = skillInfo.Flyweight.Flyweight; flyweight != null; flyweight = flyweight.nextFlyweight)
						{
							flyweight.IsUserUseSkill = false;
						}
					}
				}
			}
			public class SkillInfoElement : AElement
			{
				public CodeRef<Skill.Flyweight> Flyweight;
				public SkillInfoElement()
				{
					this.Flyweight = new CodeRef<Skill.Flyweight>("Flyweight", this);
				}
			}
			public class SkillSetElement : AElement
			{
				public Integer Index;
				public Elements<Servant.Flyweight.SkillInfoElement> SkillInfo;
				public SkillSetElement()
				{
					this.Index = new Integer("Index", this);
					this.SkillInfo = new Elements<Servant.Flyweight.SkillInfoElement>("SkillInfo", this);
				}
			}
			public class MasterCopySub : SubFlyweight
			{
				public Integer AlphaPercent;
				public Integer DamageRatePercent;
				/// <summary>
				/// Serialize writes each element's referenced skill Index; Deserialize keeps only
				/// those indices, in MasterCopySub.SkillTree.
				/// </summary>
				public Elements<Servant.Flyweight.MasterCopySub.SkillElement> Skill;
				public MasterCopySub(string name, AFlyweight flyweight)
					: base(name, flyweight)
				{
					this.AlphaPercent = new Integer("AlphaPercent", this);
					this.DamageRatePercent = new Integer("DamageRatePercent", this);
					this.Skill = new Elements<Servant.Flyweight.MasterCopySub.SkillElement>("Skill", this);
				}
				public class SkillElement : AElement
				{
					public CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Flyweight> Code;
					public SkillElement()
					{
						this.Code = new CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Flyweight>("Code", this);
					}
				}
			}
			public class MasterPassiveAttackSub : SubFlyweight
			{
				public Integer RatePercent;
				public MasterPassiveAttackSub(string name, AFlyweight flyweight)
					: base(name, flyweight)
				{
					this.RatePercent = new Integer("RatePercent", this);
				}
			}
			public class ChangeMotionElement : AElement
			{
				public Text Animation;
				public ChangeMotionElement()
				{
					this.Animation = new Text("Animation", this);
				}
			}
		}
		public class BinaryFlyweight
		{
			public bool Null;
			public Actor.BinaryFlyweight Actor = new Actor.BinaryFlyweight();
			public List<Servant.BinaryFlyweight.SkillSetElement> SkillSet = new List<Servant.BinaryFlyweight.SkillSetElement>();
			public Servant.BinaryFlyweight.MasterCopySub MasterCopy = new Servant.BinaryFlyweight.MasterCopySub();
			public Servant.BinaryFlyweight.MasterPassiveAttackSub MasterPassiveAttack = new Servant.BinaryFlyweight.MasterPassiveAttackSub();
			public bool Hover;
			public bool BaseServant;
			public int FollowDistance;
			public List<string> ChangeMotion = new List<string>();
			/// <summary>
			/// The write order must match Deserialize exactly. A null servant writes only its flag.
			/// </summary>
			public static void Serialize(Servant.Flyweight flyweight, AWriter writer)
			{
				var @null = flyweight.Null;
				writer.Write(@null);
				if (@null)
				{
					return;
				}
				Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.Serialize(flyweight.Actor, writer);
				int skillSetCount = flyweight.SkillSet.Count;
				writer.Write(skillSetCount);
				foreach (var skillSetElement in flyweight.SkillSet)
				{
					int skillSetIndex = skillSetElement.Index.Value;
					writer.Write(skillSetIndex);
					int skillInfoCount = skillSetElement.SkillInfo.Count;
					writer.Write(skillInfoCount);
					foreach (var skillInfoElement in skillSetElement.SkillInfo)
					{
						// Each skill is written by its Index value, as a ushort.
						ushort skillIndex = skillInfoElement.Flyweight.Flyweight.Index.Value;
						writer.Write(skillIndex);
					}
				}
				// The nested block starts with its own null flag; when that flag is true, none of
				// its fields follow.
				var masterCopyNull = flyweight.MasterCopy.Null;
				writer.Write(masterCopyNull);
				if (!masterCopyNull)
				{
					int masterCopyAlphaPercent = flyweight.MasterCopy.AlphaPercent.Value;
					writer.Write(masterCopyAlphaPercent);
					int masterCopyDamageRatePercent = flyweight.MasterCopy.DamageRatePercent.Value;
					writer.Write(masterCopyDamageRatePercent);
					int skillCount = flyweight.MasterCopy.Skill.Count;
					writer.Write(skillCount);
					foreach (var skillElement in flyweight.MasterCopy.Skill)
					{
						ushort skillIndex = skillElement.Code.Flyweight.Index.Value;
						writer.Write(skillIndex);
					}
				}
				var masterPassiveAttackNull = flyweight.MasterPassiveAttack.Null;
				writer.Write(masterPassiveAttackNull);
				if (!masterPassiveAttackNull)
				{
					int masterPassiveAttackRatePercent = flyweight.MasterPassiveAttack.RatePercent.Value;
					writer.Write(masterPassiveAttackRatePercent);
				}
				// Values are gathered first and then written as hover, baseServant, followDistance
				// and the motion count, the same order Deserialize reads them.
				bool hover = flyweight.Hover.Value;
				bool baseServant = flyweight.BaseServant.Value;
				int followDistance = flyweight.FollowDistance.Value;
				int changeMotionCount = flyweight.ChangeMotion.Count;
				writer.Write(hover);
				writer.Write(baseServant);
				writer.Write(followDistance);
				writer.Write(changeMotionCount);
				foreach (var changeMotionElement in flyweight.ChangeMotion)
				{
					string changeMotionAnimation = changeMotionElement.Animation.Value;
					writer.Write(changeMotionAnimation);
				}
			}
			/// <summary>
			/// Reads fields in exactly the order Serialize wrote them. When a nested null flag is
			/// true, the block's fields are skipped and keep their initial values.
			/// </summary>
			public static void Deserialize(Servant.BinaryFlyweight flyweight, AReader reader)
			{
				bool @null;
				reader.Read(out @null);
				flyweight.Null = @null;
				if (flyweight.Null)
				{
					return;
				}
				Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.Deserialize(flyweight.Actor, reader);
				int skillSetCount;
				reader.Read(out skillSetCount);
				for (int skillSetIndex = 0; skillSetIndex < skillSetCount; skillSetIndex++)
				{
					Servant.BinaryFlyweight.SkillSetElement skillSetElement = new Servant.BinaryFlyweight.SkillSetElement();
					int index;
					reader.Read(out index);
					skillSetElement.Index = index;
					int skillInfoCount;
					reader.Read(out skillInfoCount);
					for (int skillInfoIndex = 0; skillInfoIndex < skillInfoCount; skillInfoIndex++)
					{
						ushort skillIndexInfo;
						reader.Read(out skillIndexInfo);
						skillSetElement.SkillIndexInfo.Add(skillIndexInfo);
					}
					flyweight.SkillSet.Add(skillSetElement);
				}
				bool masterCopyNull;
				reader.Read(out masterCopyNull);
				flyweight.MasterCopy.Null = masterCopyNull;
				if (!masterCopyNull)
				{
					int masterCopyAlphaPercent;
					reader.Read(out masterCopyAlphaPercent);
					flyweight.MasterCopy.AlphaPercent = masterCopyAlphaPercent;
					int masterCopyDamageRatePercent;
					reader.Read(out masterCopyDamageRatePercent);
					flyweight.MasterCopy.DamageRatePercent = masterCopyDamageRatePercent;
					int skillCopyCount;
					reader.Read(out skillCopyCount);
					for (int i = 0; i < skillCopyCount; i++)
					{
						ushort skillIndex;
						reader.Read(out skillIndex);
						// SkillTree is used as a set keyed by skill index; Dictionary.Add throws
						// if the stream repeats an index.
						flyweight.MasterCopy.SkillTree.Add(skillIndex, skillIndex);
					}
				}
				bool masterPassiveAttackNull;
				reader.Read(out masterPassiveAttackNull);
				flyweight.MasterPassiveAttack.Null = masterPassiveAttackNull;
				if (!masterPassiveAttackNull)
				{
					int masterPassiveAttackRatePercent;
					reader.Read(out masterPassiveAttackRatePercent);
					flyweight.MasterPassiveAttack.RatePercent = masterPassiveAttackRatePercent;
				}
				bool hover;
				reader.Read(out hover);
				bool baseServant;
				reader.Read(out baseServant);
				int followDistance;
				reader.Read(out followDistance);
				flyweight.Hover = hover;
				flyweight.BaseServant = baseServant;
				flyweight.FollowDistance = followDistance;
				int changeMotionCount;
				reader.Read(out changeMotionCount);
				// Names are appended in stream order, so list positions match the indices used by
				// GetChangeMotionName.
				for (int i = 0; i < changeMotionCount; ++i)
				{
					string changeMotion;
					reader.Read(out changeMotion);
					flyweight.ChangeMotion.Add(changeMotion);
				}
			}
			/// <summary>
			/// Returns null for any out-of-range index. With two motions, indices 0 and 1 return
			/// names, while -1 and 2 return null.
			/// </summary>
			public string GetChangeMotionName(int index)
			{
				if (index < 0 || index >= this.ChangeMotion.Count)
				{
					return null;
				}
				return this.ChangeMotion[index];
			}
			/// <summary>
			/// SkillIndexInfo receives raw indices from Deserialize; SkillInfo is not filled there.
			/// </summary>
			public class SkillSetElement
			{
				public int Index;
				public List<ushort> SkillIndexInfo = new List<ushort>();
				public List<Skill.BinaryFlyweight> SkillInfo = new List<Skill.BinaryFlyweight>();
			}
			/// <summary>
			/// Null mirrors the stream flag; when it is true, the other fields keep their defaults.
			/// </summary>
			public class MasterCopySub
			{
				public bool Null;
				public int AlphaPercent;
				public int DamageRatePercent;
				public Dictionary<ushort, ushort> SkillTree = new Dictionary<ushort, ushort>();
			}
			public class MasterPassiveAttackSub
			{
				public bool Null;
				public int RatePercent;
			}
		}
	}
}
