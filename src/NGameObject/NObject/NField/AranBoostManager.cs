namespace NGameObject.NObject.NField
{
    public class AranBoostManager
    {
    }
}
