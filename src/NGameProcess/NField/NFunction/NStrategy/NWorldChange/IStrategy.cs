/*
 * World change strategy contract: Load takes a LoadComplete callback, alongside Prepare and Enter.
 */
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStrategy.NWorldChange
{
    public interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        void Load(LoadComplete.Callback callback);

        void Prepare();

        void Enter();    
    }
}
