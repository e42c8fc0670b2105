/*
 * Treats the current field's base servant as not using a skill whenever its action's ExtraType is
 * anything other than 3, the same value the skill-in-use check tests for.
 */
using UnityEngine;
using Logic.NFeature.NProperty.NAction;
using Logic.NFeature.NProperty.NAction.NExtra;
namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// スキル未使用判定
    /// </summary>
    public class ServantCheckNotUseSkill : ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "ServantCheckNotUseSkill"; } }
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
			// A missing field or servant gives false, not true, so this is not a plain negation of
			// the skill-in-use result.
			if (current != null && current.BaseServant != null && current.BaseServant.ActionNew.ExtraType != 3)
			{
				return true;
			}
			return false;
		}
		#endregion
	}
}
