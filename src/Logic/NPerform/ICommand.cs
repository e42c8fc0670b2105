/*
 * A runnable command with a readable Description and a parameterless Execute.
 */
namespace Logic.NPerform
{
    public interface ICommand
    {
        string Description { get; }
        void Execute();
    }
}
