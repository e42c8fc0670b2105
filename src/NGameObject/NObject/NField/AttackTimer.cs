namespace NGameObject.NObject.NField
{
    public class AttackTimer
    {
    }
}
