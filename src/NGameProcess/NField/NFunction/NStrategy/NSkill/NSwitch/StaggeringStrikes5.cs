/*
 * Reports whether the StaggeringStrikes5 boolean option is set in the user's battler options,
 * letting a skill switch hinge on that flag.
 */
using UnityEngine;
using Logic.NFeature.NProperty.NAction;
using Logic.NFeature.NProperty.NAction.NExtra;
namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// ずらし5条件
    /// </summary>
    public class StaggeringStrikes5 : ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "StaggeringStrikes5"; } }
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
			// The enum member here must match the number in the Type string; a mismatch would make
			// this condition read another variant's flag.
			return Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.StaggeringStrikes5);
		}
		#endregion
    }
}
