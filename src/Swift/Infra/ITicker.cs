/*
 * Supplies a long tick count to anything that needs the current tick.
 */
namespace Swift.Infra
{
    public interface ITicker
    {
        long Tick { get; }
    }
}
