/*
 * Exposes the guild guardian control, together with the guardian's level, experience, tribute and
 * table flyweight.
 */
using NGameObject.NControl;
using Logic.NTable.NFlyweight.NGuild;

namespace NGameObject.NObject.NField.NControl
{
    public class GuildGuardian : AObjectControl
    {
        public NGameObject.NControl.GuildGuardian Control
        {
            get
            {
                return GetControl() as NGameObject.NControl.GuildGuardian;
            }
        }

        public int level;
        public int exp;
        public int tribute;
        public Guardian.Flyweight flyweight;
    }
}
