/*
 * Base for managers: subclasses supply Initialize and Terminate, and Dispose is an empty
 * IDisposable implementation.
 */
using System;


namespace ClientLogic
{
    public abstract class IManager : IDisposable
    {
        #region implement IDisposable
        public void Dispose()
        {
        }
        #endregion
        
        public abstract void Initialize();
        public abstract void Terminate();
    }
}
