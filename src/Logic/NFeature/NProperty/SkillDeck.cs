/*
 * Holds the player's learned skills keyed by index and keeps several derived lookups in step with
 * them: per-layer point totals, one skill per root, passive switch entries, convergence entries
 * and a button-combination map. Insert and Remove update all of these together, so changes to the
 * learned set should go through them. Deserialize rebuilds the deck from a binary stream, picks
 * out the rush and second-jump skills, and maps buttons without replacing existing entries; it
 * then reads per-layer bonus points. Serialize writes only the learned skill indexes to XML.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Swift;
using Swift.Infra;
using Logic.NTable.NFlyweight.NCharacter;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using ObjSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;

namespace Logic.NFeature.NProperty
{
	public class SkillDeck
	{
		public bool AutoSkillLearnCheck = true;

		Dictionary<uint, ObjSkill.BinaryFlyweight > skillTree = new Dictionary<uint, ObjSkill.BinaryFlyweight>();
		Dictionary<uint, ObjSkill.BinaryFlyweight > buySkillTree = new Dictionary<uint, ObjSkill.BinaryFlyweight>();
		/// <summary>
		/// Maps a skill layer index to the sum of accumulatePoint over the learned skills in that
		/// layer.
		/// </summary>
		Dictionary<ushort, int> pointTree = new Dictionary<ushort, int>();
		/// <summary>
		/// Keyed by int but filled from ushort layer indexes in InsertBonusPoint.
		/// </summary>
		Dictionary<int, int> bonusPointTree = new Dictionary<int, int>();

		public Dictionary<uint, ObjSkill.BinaryFlyweight > SkillTree { get { return skillTree; } }
		public Dictionary<uint, ObjSkill.BinaryFlyweight > BuySkillTree { get { return buySkillTree; } }

		public Dictionary<ushort, int> PointTree { get { return pointTree; } }
		public Dictionary<int, int> BonusPointTree { get { return bonusPointTree; } }
		public ObjSkill.BinaryFlyweight RushFlyweight { get; set; }
		public ObjSkill.BinaryFlyweight SecondJumpFlyweight { get; set; }
		
		public Level.Flyweight UpdatePrevLevel { get; set; }

		/// <summary>
		/// Keyed by a bitmask of button codes built in SetButtonSkill; several keys can point at
		/// the same skill.
		/// </summary>
		Dictionary<uint, ObjSkill.BinaryFlyweight > fromButtonSkillTree = new Dictionary<uint, ObjSkill.BinaryFlyweight>(); 
		public Dictionary<uint, ObjSkill.BinaryFlyweight > FromButtonSkillTree { get { return fromButtonSkillTree; } }


		/// <summary>
		/// Keyed by the root flyweight's index, so it holds at most one learned skill per root.
		/// </summary>
		Dictionary<uint, ObjSkill.BinaryFlyweight> rootSkill = new Dictionary<uint, ObjSkill.BinaryFlyweight >();
		public Dictionary<uint, ObjSkill.BinaryFlyweight > RootSkill { get { return rootSkill; } }


		List<ObjSkill.BinaryPassiveSwitch> switchSkill = new List<ObjSkill.BinaryPassiveSwitch>();
		public List<ObjSkill.BinaryPassiveSwitch> SwitchSkill { get { return switchSkill; } }
		
		List<BinaryPassive.ConvergenceSkillSub> convergenceSkill = new List<BinaryPassive.ConvergenceSkillSub>();
		public List<BinaryPassive.ConvergenceSkillSub> ConvergenceSkill { get { return convergenceSkill; } }

		public SkillDeck()
		{
		}

		/// <summary>
		/// The button map and UpdatePrevLevel are left untouched here; Deserialize clears the
		/// button map itself.
		/// </summary>
		public void Clear()
		{
			skillTree.Clear();
			buySkillTree.Clear();
			pointTree.Clear();
			bonusPointTree.Clear();
			RushFlyweight = null;
			SecondJumpFlyweight = null;
			AutoSkillLearnCheck = true;
			rootSkill.Clear();
			switchSkill.Clear();
			convergenceSkill.Clear();
		}

		/// <summary>
		/// Overwrites rather than adds, so calling it with points 3 and then 5 for a layer leaves
		/// 5.
		/// </summary>
		public void InsertBonusPoint(ushort layerIndex, int bonusPoint)
		{
			bool has = bonusPointTree.ContainsKey(layerIndex);
			if (has == false)
				bonusPointTree.Add(layerIndex, bonusPoint);
			else
				bonusPointTree[layerIndex] = bonusPoint;
		}

		public void Insert(ObjSkill.BinaryFlyweight flyweight)
		{
			// Dictionary.Add throws if this index is already learned.
			skillTree.Add(flyweight.Index, flyweight);

			if (flyweight.SkillLayer != null)
			{
				ushort layerIndex = flyweight.SkillLayer.Index.Value;
				int number;
				bool result = pointTree.TryGetValue(layerIndex, out number);
				if(result == false)
				{
					pointTree.Add(layerIndex, 0);
				}
				// Two learned skills in one layer with points 2 and 5 give that layer a total of
				// 7.
				pointTree[layerIndex] += flyweight.accumulatePoint;
			}

			InsertRoot(flyweight);
			InsertPassiveSwitchSkill(flyweight);
			InsertPassiveConvergenceSkill(flyweight);
		}

		public void BuySkillInsert(ObjSkill.BinaryFlyweight flyweight)
		{
			buySkillTree.Add(flyweight.Index, flyweight);
		}

		/// <summary>
		/// Undoes Insert for the given index and returns the removed flyweight, or null when the
		/// index is not learned.
		/// </summary>
		public ObjSkill.BinaryFlyweight Remove(ushort skillIndex)
		{
			ObjSkill.BinaryFlyweight skillFlyweight;
			bool success = skillTree.TryGetValue(skillIndex, out skillFlyweight);
			if (!success)
				return null;

			if (skillFlyweight.SkillLayer != null)
			{
				ushort layerIndex = skillFlyweight.SkillLayer.Index.Value;
				int number;
				bool result = pointTree.TryGetValue(layerIndex, out number);
				// The entry exists because Insert always creates it for a skill with a layer.
				pointTree[layerIndex] -= skillFlyweight.accumulatePoint;
			}

			skillTree.Remove(skillIndex);

			// Keys are collected first because removing from a dictionary while enumerating it
			// throws.
			List<uint> buttonKeys = new List<uint>();
			foreach (var pair in fromButtonSkillTree)
			{
				if (pair.Value == skillFlyweight)
					buttonKeys.Add(pair.Key);
			}
			foreach (uint key in buttonKeys)
				fromButtonSkillTree.Remove(key);

			RemoveRoot(skillFlyweight);
			RemovePassiveSwitchSkill(skillFlyweight);
			RemovePassiveConvergenceSkill(skillFlyweight);
			return skillFlyweight;
		}

		/// <summary>
		/// Removing first keeps Add from throwing, so the most recently inserted skill for a root
		/// replaces the earlier one.
		/// </summary>
		public void InsertRoot(ObjSkill.BinaryFlyweight flyweight)
		{
			RemoveRoot(flyweight);
			this.rootSkill.Add(flyweight.rootFlyweight.Index, flyweight);
		}

		public void RemoveRoot(ObjSkill.BinaryFlyweight flyweight)
		{
			if(!rootSkill.ContainsKey(flyweight.rootFlyweight.Index))
			{
				return;
			}
			this.rootSkill.Remove(flyweight.rootFlyweight.Index);
		}

		/// <summary>
		/// Returns the learned skill sharing the given root index, or null.
		/// </summary>
		public ObjSkill.BinaryFlyweight SearchRoot(uint skillIndex)
		{
			if(rootSkill.ContainsKey(skillIndex))
			{
				return rootSkill[skillIndex];
			}
			
			return null;
		}

		public void InsertPassiveSwitchSkill(ObjSkill.BinaryFlyweight flyweight)
		{
			// Removing first prevents the same switch entry from appearing twice in the list.
			RemovePassiveSwitchSkill(flyweight);
			if (!flyweight.PassiveSwitch.Null)
			{
				this.switchSkill.Add(flyweight.PassiveSwitch);
			}
		}

		public void RemovePassiveSwitchSkill(ObjSkill.BinaryFlyweight flyweight)
		{
			if (!flyweight.Passive.Null && flyweight.PassiveSwitch != null)
			{
				switchSkill.Remove(flyweight.PassiveSwitch);
			}
		}

		/// <summary>
		/// Every switch entry whose source root matches is tested, and all of its conditions must
		/// pass; because the loop does not stop, the last passing entry decides the result, and
		/// null means none passed.
		/// </summary>
		public ObjSkill.BinaryFlyweight SearchPassiveSwitchSkill(ObjSkill.BinaryFlyweight fromFlyweight)
		{
			ObjSkill.BinaryFlyweight toFlyweight = null;

			for (int i = 0; i < switchSkill.Count; i++)
			{
				ObjSkill.BinaryPassiveSwitch binPassiveSwitch = switchSkill[i];

				if (binPassiveSwitch.FromSkillRoot == fromFlyweight.rootFlyweight)
				{
					bool enable = true;
					foreach (var condition in binPassiveSwitch.ConditionList)
					{
						var check = condition.Condition as NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch.ICondition;
						if (check.Check(binPassiveSwitch.FromSkillRoot, condition) == false)
						{
							enable = false;
							break;
						}
					}
					
					if (enable)
					{
						toFlyweight = binPassiveSwitch.ToSkill;
					}
				}
			}

			return toFlyweight;
		}

		public void InsertPassiveConvergenceSkill(ObjSkill.BinaryFlyweight flyweight)
		{
			RemovePassiveConvergenceSkill(flyweight);
			if (!flyweight.Passive.Null && flyweight.Passive.ConvergenceSkill != null)
			{
				this.convergenceSkill.Add(flyweight.Passive.ConvergenceSkill);
			}
		}

		public void RemovePassiveConvergenceSkill(ObjSkill.BinaryFlyweight flyweight)
		{
			if (!flyweight.Passive.Null && flyweight.Passive.ConvergenceSkill != null)
			{
				convergenceSkill.Remove(flyweight.Passive.ConvergenceSkill);
			}
		}

		/// <summary>
		/// Returns the target of the first entry matching both skills' roots, or null if either
		/// skill is null or nothing matches.
		/// </summary>
		public ObjSkill.BinaryFlyweight SearchPassiveConvergenceSkill(ObjSkill.BinaryFlyweight pcSkillFlyweight, ObjSkill.BinaryFlyweight servantSkillFlyweight)
		{
			if (pcSkillFlyweight == null || servantSkillFlyweight == null)
				return null;

			foreach (var bin in convergenceSkill)
			{
				if (bin.PCSkillRootSkill == pcSkillFlyweight.rootFlyweight && bin.CancleSkillRootSkill == servantSkillFlyweight.rootFlyweight)
				{
					return bin.ToSkill;
				}
			}
			return null;
		}

		public void Deserialize(Swift.Infra.IO.AReader reader)
		{
			bool success;
			byte skilCount;
			// Stream layout is a byte count followed by one ushort skill index per skill, then a
			// byte count followed by pairs of ushort layer index and int points.
			success = reader.Read(out skilCount);
			Trace.Assert(success);

			FromButtonSkillTree.Clear();
			for (ushort i = 0; i < skilCount; ++i)
			{
				ushort skillIndex;
				success = reader.Read(out skillIndex);
				Trace.Assert(success);
				// An index missing from the container is skipped, but its bytes have already been
				// consumed, so reading stays aligned.
				ObjSkill.BinaryFlyweight objSkill = ObjSkill.Static.Instance.BinaryContainer.SearchIndex(skillIndex);

				if (objSkill != null)
				{
					Insert(objSkill);

					if (objSkill.RushQuickSlot == true)
					{
						// The last rush skill read wins, while the second-jump check keeps the
						// first one found.
						this.RushFlyweight = objSkill;
					}

					if (objSkill.SecondJump.Null == false && SecondJumpFlyweight == null)
					{
						this.SecondJumpFlyweight = objSkill;
					}

					// Passing false means a combination already taken by an earlier skill is kept.
					SetButtonSkill(objSkill, false);
				}
			}

			bonusPointTree.Clear();

			byte accumulatePointCount;
			success = reader.Read(out accumulatePointCount);
			for (ushort i = 0; i < accumulatePointCount; ++i)
			{
				ushort skillLayerIndex;
				success = reader.Read(out skillLayerIndex);
				int point;
				success = reader.Read(out point);

				InsertBonusPoint(skillLayerIndex, point);
			}
		}

		/// <summary>
		/// Each learned skill gets its own nested formatter that writes its SkillIndex; bonus
		/// points are not written.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter)
		{
			using (XmlFormatter headFormatter = new XmlFormatter(xmlWriter, this, null))
			{
				foreach (var pair in SkillTree)
				{
					using (XmlFormatter skillFormatter = new XmlFormatter(xmlWriter, this, null))
					{
						skillFormatter.Write("SkillIndex", pair.Value.Index);
					}
				}
			}
		}

		public void SetButtonSkill(ObjSkill.BinaryFlyweight skillFlyweight, bool isReplace)
		{
			if (!skillFlyweight.Active.FromButton.Null && skillFlyweight.Active.FromButton.Use)
			{
				for (int i = 0; i < skillFlyweight.Active.FromButton.Buttons.Count; i++)
				{
					// Each nonzero code sets its bit, so codes 2 and 5 give 4 | 32 = 36; if both
					// codes are zero the key is 0.
					uint key = 0;
					if ((int)skillFlyweight.Active.FromButton.Buttons[i].eCode1 != 0)
					{
						key |= (uint)(1 << (int)skillFlyweight.Active.FromButton.Buttons[i].eCode1); 
					}

					if ((int)skillFlyweight.Active.FromButton.Buttons[i].eCode2 != 0)
					{
						key |= (uint)(1 << (int)skillFlyweight.Active.FromButton.Buttons[i].eCode2); 
					}

					ObjSkill.BinaryFlyweight flyweight;
					// TryGetValue leaves flyweight null when the key is absent, which selects the
					// plain insert.
					fromButtonSkillTree.TryGetValue(key, out flyweight);
					if (flyweight == null)
					{
						this.FromButtonSkillTree.Add(key, skillFlyweight);
					}
					////이미 다른 스킬이 버튼과 셑팅이 되어 있다면
					else if (isReplace)
					{
						// The existing entry is removed before Add so that Add does not throw on
						// the duplicate key.
						fromButtonSkillTree.Remove(key);
						this.FromButtonSkillTree.Add(key, skillFlyweight);
					}
				}
			}
		}
	}
}
