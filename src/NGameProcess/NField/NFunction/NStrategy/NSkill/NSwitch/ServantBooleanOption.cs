/*
 * Looks up a boolean option on the current field's base servant, with the option picked by the
 * condition entry's eOption rather than fixed in the class.
 */
using UnityEngine;
using Logic.NFeature.NProperty.NAction;
using Logic.NFeature.NProperty.NAction.NExtra;
namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// サーヴァントの真偽オプション条件
	/// </summary>
    public class ServantBooleanOption: ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "ServantBooleanOption"; } }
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
			// With no current field or no base servant the condition counts as unmet, so false is
			// returned before any servant property is touched.
			if (current != null && current.BaseServant != null)
			{
				return current.BaseServant.LogicAgent.Property.Battler.Option.GetBoolean(condition.eOption);
			}
			return false;
		}
		#endregion
    }
}
