namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// Key down left or right condition
    /// </summary>
    public class KeyDownLeftRight : ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "KeyDownLeftRight"; } }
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
			// Either horizontal direction key held passes.
			return NGameObject.NObject.Static.Instance.Field.Toggle.Left || NGameObject.NObject.Static.Instance.Field.Toggle.Right;
		}
		#endregion
    }
}
