/*
 * Strategy identified only by its Type string.
 */
namespace Swift.Infra.NFlyweight
{
    public interface IStrategy
    {
        string Type { get; }
    }
}
