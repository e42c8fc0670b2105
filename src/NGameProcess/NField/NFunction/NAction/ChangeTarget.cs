namespace NGameProcess.NField.NFunction.NAction
{
	/// <summary>
	/// While the player's skill allows its target to change, the target is found again as the
	/// player moves, and the server is told when it differs from the last one sent.
	/// </summary>
	public static class ChangeTarget
	{
		public static void Update(NGameObject.NObject.NField.Agent agent)
		{
			var skill = Logic.Static.Entity.User.Skill;
			if (null == skill.Flyweight || skill.Flyweight.Active.Null || false == skill.Flyweight.Active.ChangeTarget)
				return;

			var action = agent.ActionNew;
			// Nothing new since the last check: the move direction and the tick stay the same.
			if (action.ChangeTargetTick >= action.LastUpdateTick && action.ChangeTargetDirection == action.Stock.Base.Direction)
				return;

			action.ChangeTargetTick = action.LastUpdateTick;
			action.ChangeTargetDirection = action.Stock.Base.Direction;

			Logic.NFeature.NResult.Target target;
			if (ClientLogic.NAction.TargetDetector.Execute(agent.transform.position, action.LookDirection, agent.SkillAim.GetAngle(), skill.Flyweight.Active.Target, out target))
				Logic.NPerform.NGame.NSkill.CN_ChangeTarget.Send(skill.Flyweight.Index, target);
		}
	}
}
