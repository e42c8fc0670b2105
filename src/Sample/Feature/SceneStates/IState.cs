/*
 * Contract for scene states, given the Scene on entry and exit.
 */
namespace Sample.Feature.SceneStates
{
    interface IState
    {
        void OnEntry(Scene scene);
        void OnExit(Scene scene);
    }
}
