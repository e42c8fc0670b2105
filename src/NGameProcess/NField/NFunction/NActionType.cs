/*
 * Defines the Type codes of the logic action stocks, one group per layer: Base, Jump and Extra.
 * The values restart at 1 in each group, so a code only has meaning together with its layer.
 */
namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// The Type codes of the logic action stocks (Logic.NFeature.NProperty.NAction), one set per
    /// layer.
    /// </summary>
    public static class NActionType
    {
        /// <summary>
        /// These are the Base layer codes, 1 to 8.
        /// </summary>
        public const byte BaseStand = 1;
        public const byte BaseMoveDirection = 2;
        public const byte BaseMoveTo = 3;
        public const byte BaseSkillDistance = 4;
        public const byte BaseKnockback = 5;
        public const byte BaseVertical = 6;
        public const byte BaseSkillDirection = 7;
        public const byte BaseNone = 8;

        /// <summary>
        /// These are the Jump layer codes. They reuse the numbers of the Base codes.
        /// </summary>
        public const byte JumpLand = 1;
        public const byte JumpRise = 2;
        public const byte JumpFall = 3;
        public const byte JumpFly = 4;
        public const byte JumpClimb = 5;
        public const byte JumpChain = 6;

        /// <summary>
        /// These are the Extra layer codes.
        /// </summary>
        public const byte ExtraNormal = 1;
        public const byte ExtraDead = 2;
        public const byte ExtraSkill = 3;
        public const byte ExtraRide = 4;
        public const byte ExtraWings = 5;
    }
}
