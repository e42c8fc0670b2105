/*
 * Combined package strategy contract: visibility and reward flags, the control to use, and entry
 * and exit hooks.
 */
using NGameObject.NControl;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NStatic.NFunction.NStrategy.NCombinedPackage
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        bool IsVisible();

        bool IsReward();

        IControl GetControl();

        void OnEntry();

        void OnExit();
    }
}
