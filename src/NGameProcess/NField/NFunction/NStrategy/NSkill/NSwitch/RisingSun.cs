/*
 * Reports whether the RisingSun boolean option is set in the user's battler options, so a skill
 * switch can depend on that one flag.
 */
using UnityEngine;
using Logic.NFeature.NProperty.NAction;
using Logic.NFeature.NProperty.NAction.NExtra;
namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// 旭日条件
    /// </summary>
    public class RisingSun : ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "RisingSun"; } }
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
			// The flag is read from the static user entity's battler rather than from the current
			// field's base servant, so no field or servant needs to exist.
			return Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.RisingSun);
		}
		#endregion
    }
}
