/*
 * Plain holder for one settable dummy flyweight named KillerDummy.
 */
namespace NGameObject.NObject.NField
{
    public class CheerupPackage
    {
        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight KillerDummy { get; set; }
    }
}
