/*
 * Tracks the skill currently in use: Open records its flyweight and appends its link-attack and
 * registered options to the option list, and Close empties that list and clears the flyweight and
 * target. Both notify the user's battler only when the list actually changed. Reserve stores just
 * the target.
 */
#pragma warning disable 414

using System;
using System.Collections.Generic;
using Swift;
using Logic.NTable.NFlyweight.NCharacter;
using ObjSkill = Logic.NTable.NFlyweight.NBattle.NSkill.Skill;
using NSubFlyweight = Logic.NTable.NSubFlyweight;
using NResult = Logic.NFeature.NResult;
using Logic.NTable.NFlyweight.NBattle.NSkill;

namespace Logic.NFeature.NProperty
{
	public class Skill
	{
		public ObjSkill.BinaryFlyweight Flyweight { get; private set; }
		List<NSubFlyweight.Option> optionList = new List<NSubFlyweight.Option>();

		public NResult.Target? TargetRef { get; set; }

		public bool ReserveSkipActivator { get; set; }

		public List<NSubFlyweight.Option> OptionList { get { return optionList; } }

		public Skill()
		{
		}

		public void Reserve(ulong tick, ObjSkill.BinaryFlyweight flyweight, NResult.Target target)
		{
			TargetRef = target;
		}

		public void Open(ObjSkill.BinaryFlyweight flyweight, bool useLinkAttack)
		{
			Flyweight = flyweight;
			// With no active part there are no options to add, but Flyweight stays set.
			if (flyweight.Active.Null)
				return;

			bool changed = false;

			// Options accumulate across Open calls until Close clears them.
			if (useLinkAttack)
			{
				if (!flyweight.Active.LinkAttack.Null)
				{
					changed = true;
					optionList.Add(flyweight.Active.LinkAttack.Option);
				}
			}
			if (!flyweight.Active.Regist.Null && flyweight.Active.Regist.Enable)
			{
				changed = true;
				optionList.Add(flyweight.Active.Regist.Option);
			}

			if (changed)
				Static.Entity.User.Property.Battler.OnChanged();
		}

		public void Close()
		{
			bool changed = false;
			if (0 < optionList.Count)
			{
				changed = true;
				optionList.Clear();
			}

			Flyweight = null;
			TargetRef = null;

			if (changed)
				Static.Entity.User.Property.Battler.OnChanged();
		}
	}
}
