/*
 * Language flyweight strategy, identified only by its Type string.
 */
namespace Swift.Infra.NLanguage.NFlyweight
{
    public interface IStrategy
    {
        string Type { get; }
    }
}
