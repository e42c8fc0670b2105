/*
 * Abstract contract for a debug module: setup and teardown, switching a client-user display on and
 * off, and refreshing its drawing.
 */
namespace ClientLogic.NDebug
{
    public abstract class IDebug
    {
        public abstract void Initialize();
        public abstract void Terminate();

        public abstract bool IsClientUserShow();
        public abstract void ClientUserShowOn();
        public abstract void ClientUserShowOff();

        public abstract void UpdateDraw();
    }
}
