// Stands in for the Toy SDK (NPA): ToyConsole, its on-screen debug console; nothing here draws it.
namespace NPA
{
    public class ToyConsole
    {
    }
}
