/*
 * Decides whether the current field's base servant is using a skill that shares a root with any of
 * four skills named in the condition. Check resolves the servant's action skill index through the
 * skill table, then CheckSkillIsEqual compares root indices against each slot in turn.
 */
using UnityEngine;
using Logic.NFeature.NProperty.NAction;
using Logic.NFeature.NProperty.NAction.NExtra;
namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
	/// <summary>
	/// スキル使用中判定
	/// </summary>
	public class ServantCheckIngSkill: ICondition
	{
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "ServantCheckIngSkill"; } }
        #endregion

		#region パブリック関数

		/// <summary>
		/// 実行条件を確認
		/// </summary>
		/// <param name="flyweight">行動の軽量データ</param>
		/// <param name="condition">条件の軽量データ</param>
		public bool Check(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight,
				Logic.NTable.NSubFlyweight.SwitchCondition.BinaryFlyweight.ConditionElement condition)
		{
			NGameObject.NObject.Field current = NGameObject.NObject.Static.Instance.Field;
			// Only actions whose ExtraType equals 3 are inspected; a missing field or servant, or
			// any other type, yields false.
			if (current != null && current.BaseServant != null && current.BaseServant.ActionNew.ExtraType == 3)
			{
				Logic.NFeature.NProperty.NAction.NExtra.Skill extra = current.BaseServant.ActionNew.Stock.Extra as Logic.NFeature.NProperty.NAction.NExtra.Skill;
				int eventValue = extra.Index;
				Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillData = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(eventValue);
				if (CheckSkillIsEqual(skillData,condition.RootSkilCode1) || CheckSkillIsEqual(skillData,condition.RootSkilCode2)
				|| CheckSkillIsEqual(skillData,condition.RootSkilCode3) || CheckSkillIsEqual(skillData,condition.RootSkilCode4))
				{
					return true;
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// スキルの比較
		/// </summary>
		/// <param name="flyweight1">比較のする値1</param>
		/// <param name="flyweight2">比較のする値2</param>
		public bool CheckSkillIsEqual(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight1,
				Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight2)
		{
			// A null on either side never matches, so an unset condition slot cannot make Check
			// true.
			if (flyweight1 == null || flyweight2 == null)
			{
				return false;
			}
			 
			ushort checkCode1 = flyweight1.Index;
			ushort checkCode2 = flyweight2.Index;
			// Each side uses its root's Index when it has a root: a skill with Index 12 whose root
			// has Index 5 matches a rootless skill with Index 5.
			if (flyweight1.rootFlyweight != null)
			{
				checkCode1 = flyweight1.rootFlyweight.Index;
			}
			if (flyweight2.rootFlyweight != null)
			{
				checkCode2 = flyweight2.rootFlyweight.Index;
			}
			return checkCode1 == checkCode2;
		}
		#endregion
	}
}
