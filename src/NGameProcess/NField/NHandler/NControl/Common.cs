namespace NGameProcess.NField.NHandler.NControl
{
    /// <summary>
    /// Shared steps of the field's controls.
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// Gives every label of the control, hidden ones too, the shared text font, as
        /// Field.LoadCompleteUI does for a freshly loaded control.
        /// </summary>
        public static void SetFont(UnityEngine.Component control)
        {
            SetFont(control.gameObject, NGameObject.NObject.Static.Instance.Font.Resource);
        }

        /// <summary>
        /// Gives every label under the object, hidden ones too, the digit font.
        /// </summary>
        public static void SetDigitFont(UnityEngine.GameObject gameObject)
        {
            SetFont(gameObject, NGameObject.NObject.Static.Instance.Font.DigitResource);
        }

        private static void SetFont(UnityEngine.GameObject gameObject, NBase.NObject.Resource.Font font)
        {
            foreach (UILabel label in gameObject.GetComponentsInChildren<UILabel>(true))
            {
                label.trueTypeFont = font.Value;
            }
        }

        /// <summary>
        /// A manual press takes over from automatic play: quest navigation stops and auto-hunt is
        /// turned off. True when auto-hunt was on.
        /// </summary>
        public static bool ReleaseAuto()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.QuestNavigation.IsPlaying)
            {
                field.QuestNavigation.Stop();
            }

            if (false == Logic.Static.Entity.User.Property.Control.Enable)
            {
                return false;
            }

            Logic.NPerform.NGame.NUser.CN_EnableControl.Send(false, false);
            field.MainInterface.Control.ControlContainer.AutoHuntButton.SetState(false, true);
            return true;
        }

        /// <summary>
        /// The skill a learned passive switch puts in place of the given one, or the skill itself.
        /// </summary>
        public static Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight GetSwitchSkill(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skillFlyweight)
        {
            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight switched = Logic.Static.Entity.User.SkillDeck.SearchPassiveSwitchSkill(skillFlyweight);
            return (null == switched) ? skillFlyweight : switched;
        }

        /// <summary>
        /// A button acts only while its control is not locked and no skill of the player runs.
        /// A press during a skill goes to the running state instead: a state skipped with this
        /// button is skipped, one that chooses with it gets the choice of the held side keys.
        /// </summary>
        public static bool CheckButtonLockAndExtraSkill(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType buttonType, NGameObject.NObject.NField.Control.ControlType controlType)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.Control.IsLock(controlType))
                return false;

            NGameObject.NObject.NField.Agent pc = field.PC;
            Logic.NFeature.NProperty.NAction.NExtra.Skill extra = pc.ActionNew.Stock.Extra as Logic.NFeature.NProperty.NAction.NExtra.Skill;
            if (NFunction.NActionType.ExtraSkill != pc.ActionNew.ExtraType || null == extra)
                return true;

            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchIndex(extra.Index);
            if (null == flyweight || flyweight.Active.Null || extra.Order >= flyweight.Active.State.Count)
                return false;

            Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement state = flyweight.Active.State[extra.Order];
            if (buttonType == state.eSkipWithButton)
                Logic.NPerform.NGame.NSkill.CN_SkipActivator.Send(extra.Index);
            else if (state.eChoiceWithButtonList.Contains(buttonType))
                Logic.NPerform.NGame.NSkill.CN_ChoiceActivator.Send(extra.Index, field.Toggle.Left, field.Toggle.Right);
            return false;
        }

        /// <summary>
        /// Starts the skill the deck binds to this button, together with a held direction or jump
        /// key, or to this button alone. True when such a skill takes the press; isPushed tells
        /// whether its use was sent.
        /// </summary>
        public static bool StartSkillFromButton(Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.EButtonType buttonType, out bool isPushed)
        {
            isPushed = false;
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.User user = Logic.Static.Entity.User;
            bool[] held = { false, field.Toggle.Left, field.Toggle.Right, field.Toggle.Up, field.Toggle.Down, false, field.Toggle.Jump };
            Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight = null;
            for (int code = 1; code <= held.Length && null == flyweight; ++code)
            {
                // The last round (code == held.Length) tries the button alone.
                if (code < held.Length && (false == held[code] || code == (int)buttonType))
                    continue;
                uint key = (1u << (int)buttonType) | ((code < held.Length) ? (1u << code) : 0u);
                if (user.SkillDeck.FromButtonSkillTree.TryGetValue(key, out flyweight) && false == IsButtonConditionMet(flyweight, key))
                    flyweight = null;
            }
            if (null == flyweight)
                return false;

            if (field.SkillCoolTime.IsProgress(flyweight.Index))
            {
                NFunction.NUI.SystemMessage.Notify("Common_CoolTime");
                return true;
            }
            if (false == NFunction.SkillPreProcess.CheckNeedMana(flyweight))
            {
                NFunction.NUI.SystemMessage.Notify("Skill_LackMana");
                return true;
            }
            if (false == NFunction.SkillPreProcess.CheckValidState(flyweight, 0))
                return true;

            NGameObject.NObject.NField.Agent pc = field.PC;
            Logic.NFeature.NResult.Target target;
            ClientLogic.NAction.TargetDetector.Execute(pc.transform.position, pc.ActionNew.LookDirection, pc.SkillAim.GetAngle(), flyweight.Active.Target, out target);
            isPushed = true;
            if (Logic.NPerform.NGame.NSkill.CN_UseAdvance.Send((int)pc.transform.position.x, (int)pc.transform.position.y, pc.ActionNew.Stock.Base.LookDirection, flyweight.Index, target))
            {
                field.Control.SetSkillLock();
                if (false == pc.ActionNew.Stock.Jump.IsJumping)
                    NFunction.NAction.NBase.Stand.Set(pc.ActionNew, Logic.Static.Entity.ServerTick, (int)pc.ActionNew.Walker.Relative.x, pc.ActionNew.BaseDirection, 0);
            }
            NFunction.SkillPreProcess.Execute(flyweight, flyweight, target, 0, true, false);
            pc.ActionNew.ChangeTargetTick = Logic.Static.Entity.ServerTick;
            pc.ActionNew.ChangeTargetDirection = pc.ActionNew.Stock.Base.Direction;
            return true;
        }

        // The binding with this key holds when it names no condition or the player's option is on.
        private static bool IsButtonConditionMet(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, uint key)
        {
            foreach (var button in flyweight.Active.FromButton.Buttons)
            {
                uint buttonKey = (0 == (int)button.eCode1 ? 0u : 1u << (int)button.eCode1) | (0 == (int)button.eCode2 ? 0u : 1u << (int)button.eCode2);
                if (buttonKey == key)
                    return Logic.NTable.NSubFlyweight.Option.Type.EBoolean.__MAX__ == button.eCondition || Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(button.eCondition);
            }
            return false;
        }

        /// <summary>
        /// After a warp: auto-hunt and auto-quest as they stand are taken again once the player is
        /// in the world and not steering (the Restore component does that).
        /// </summary>
        public static void RestoreAuto()
        {
            NMonoBehaviour.Restore restore = new NMonoBehaviour.Restore(true);
            restore.CaptureAutoHunt();
            restore.CaptureAutoQuest();
        }

        /// <summary>
        /// Held up or down on a rope: the player climbs that way at the battler's speed, and the
        /// server is told once when the climb starts or turns.
        /// </summary>
        public static void Climb(bool up)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Move) || field.QuestNavigation.IsPlaying)
                return;

            NGameObject.NObject.NField.Agent agent = field.PC;
            if (agent.ActionNew.BaseType != Logic.NConfig.Static.Action.Property.BaseType.ByMap || agent.ActionNew.Stock.Jump.IsJumping)
                return;

            Logic.NFeature.NProperty.NAction.NBase.Vertical vertical = agent.ActionNew.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Vertical;
            if (null != vertical && 0 != vertical.DirectionSpeed && up == vertical.Direction)
                return;

            NFunction.Action.SetVertical(agent, up, Logic.Static.Entity.User.Property.Battler.Result.Speed);
            Logic.NPerform.NGame.NWorld.CN_VerticalMove.Send((int)agent.ActionNew.Walker.Absolute.y, up, agent.ActionNew.LastUpdateTick);
        }

        /// <summary>
        /// Letting go of that direction stops the climb where the player is on the rope.
        /// </summary>
        public static void StopClimb(bool up)
        {
            NGameObject.NObject.NField.Agent agent = NGameObject.NObject.Static.Instance.Field.PC;
            Logic.NFeature.NProperty.NAction.NBase.Vertical vertical = agent.ActionNew.Stock.Base as Logic.NFeature.NProperty.NAction.NBase.Vertical;
            if (agent.ActionNew.BaseType != Logic.NConfig.Static.Action.Property.BaseType.ByMap || null == vertical || 0 == vertical.DirectionSpeed || up != vertical.Direction)
                return;

            NFunction.Action.SetVertical(agent, up, 0);
            Logic.NPerform.NGame.NWorld.CN_VerticalStand.Send((int)agent.ActionNew.Walker.Absolute.y, agent.ActionNew.LastUpdateTick);
        }
    }
}
