/*
 * Holds the MaeSaeng event popup's flyweight, an open slot index that starts at 0, and a run type
 * enum whose default value is NotRun.
 */
namespace NGameObject.NObject.NStatic.NControl
{
    public class EventMaeSaeng : AObjectControl
    {
        public Logic.NTable.NFlyweight.NEvent.MaeSaeng.Flyweight flyweight;

        public int OpenSlotIndex;
        public EventMaeSaeng()
        {
        }
        public NGameObject.NControl.EventMaeSaeng Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.EventMaeSaeng;
            }
        }
        public enum MaesaengRunType
        {
            NotRun,
            Ticket,
            Time,
        }
    }
}
