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
        /// After a warp: auto-hunt and auto-quest as they stand are taken again once the player is
        /// in the world and not steering (the Restore component does that).
        /// </summary>
        public static void RestoreAuto()
        {
            NMonoBehaviour.Restore restore = new NMonoBehaviour.Restore(true);
            restore.CaptureAutoHunt();
            restore.CaptureAutoQuest();
        }
    }
}
