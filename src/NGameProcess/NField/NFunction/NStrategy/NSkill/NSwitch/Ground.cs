namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// Ground condition
    /// </summary>
    public class Ground : ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "Ground"; } }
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
			// True while the player character is not in a jump.
			return false == NGameObject.NObject.Static.Instance.Field.PC.ActionNew.IsJumping;
		}
		#endregion
    }
}
