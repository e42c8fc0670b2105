/*
 * Exposes the forge popup control and records which of seven forge kinds the popup is for.
 */
using NGameObject.NControl;

namespace NGameObject.NObject.NField.NControl
{
    public class ForgePopup : AObjectControl
    {
        public NGameObject.NControl.ForgePopup Control
        {
            get
            {
                return GetControl() as NGameObject.NControl.ForgePopup;
            }
        }

        public enum ForgeType
        {
            LevelUp,
            ProMotion,
            Compose,
            Enchant,
            ChangeOption,
            Transcendence,
            Combine,
        }

        private ForgeType Type;

        /// <summary>
        /// Stores the kind in the private Type field. Every case of the switch only breaks, and a
        /// value outside the enum also falls through, so storing the field is the only effect of
        /// this call.
        /// </summary>
        public void SetType(ForgeType type)
        {
            Type = type;
            switch (Type)
            {
                case ForgeType.LevelUp:
                    break;
                case ForgeType.ProMotion:
                    break;
                case ForgeType.Compose:
                    break;
                case ForgeType.Enchant:
                    break;
                case ForgeType.ChangeOption:
                    break;
                case ForgeType.Transcendence:
                    break;
                case ForgeType.Combine:
                    break;
            }
        }
    }
}
