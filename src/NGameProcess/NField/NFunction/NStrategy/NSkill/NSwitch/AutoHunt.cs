namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// Auto hunt condition
    /// </summary>
    public class AutoHunt : ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "AutoHunt"; } }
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
			// True while the user's automatic control (auto hunt) is switched on.
			return Logic.Static.Entity.User.Property.Control.Enable;
		}
		#endregion
    }
}
