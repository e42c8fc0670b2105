namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NSwitch
{
    /// <summary>
    /// Link skill condition: the player character is using one of the listed skills
    /// </summary>
    public class CheckLinkSkill : ICondition
    {
		#region プロパティ
		/// <summary>
		/// 戦略の種類
		/// </summary>
		public string Type { get { return "CheckLinkSkill"; } }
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
			// The same test ServantCheckIngSkill makes for the servant, made for the player
			// character: ExtraType 3 is a running skill, matched by root against the four codes.
			NGameObject.NObject.Field current = NGameObject.NObject.Static.Instance.Field;
			if (current == null || current.PC == null || current.PC.ActionNew.ExtraType != 3)
			{
				return false;
			}
			Logic.NFeature.NProperty.NAction.NExtra.Skill extra = current.PC.ActionNew.Stock.Extra as Logic.NFeature.NProperty.NAction.NExtra.Skill;
			Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillData = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(extra.Index);
			ServantCheckIngSkill compare = new ServantCheckIngSkill();
			return compare.CheckSkillIsEqual(skillData, condition.RootSkilCode1) || compare.CheckSkillIsEqual(skillData, condition.RootSkilCode2)
				|| compare.CheckSkillIsEqual(skillData, condition.RootSkilCode3) || compare.CheckSkillIsEqual(skillData, condition.RootSkilCode4);
		}
		#endregion
    }
}
