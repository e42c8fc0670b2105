// Stands in for the Toy SDK (NPA): INPListenerType, the common base of its listener interfaces.
namespace NPA
{
    public interface INPListenerType
    {
    }
}
