namespace NGameObject.NControl
{
    public class EliteDungeonClear : IControl
    {
        public override void SetBackButton()
        {
        }
    }
}
