/*
 * Tracks the second-jump skill data currently applied and whether a third jump has been locked.
 * Open and Clear both reset the lock to false, and SetThirdJumpLock is the only way to set it.
 */
namespace NGameObject.NObject.NField
{
    public class SecondJump
    {
        Logic.NTable.NFlyweight.NBattle.NSkill.BinarySecondJump flyweight;
        bool thirdJumpLock;

        public SecondJump()
        {
        }

        public Logic.NTable.NFlyweight.NBattle.NSkill.BinarySecondJump Flyweight { get { return this.flyweight; } }
        public bool ThirdJumpLock { get { return this.thirdJumpLock; } }

        public void Open(Logic.NTable.NFlyweight.NBattle.NSkill.BinarySecondJump flyweight)
        {
            this.flyweight = flyweight;
            this.thirdJumpLock = false;
        }

        public void Clear()
        {
            this.flyweight = null;
            this.thirdJumpLock = false;
        }

        public void SetThirdJumpLock()
        {
            this.thirdJumpLock = true;
        }
    }
}
