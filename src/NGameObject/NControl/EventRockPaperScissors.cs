namespace NGameObject.NControl
{
    public class EventRockPaperScissors : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
