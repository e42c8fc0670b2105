namespace NGameObject.NObject.NField
{
    public partial class Agent
    {
    }
}
