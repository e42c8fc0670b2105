using UnityEngine;
using System.Collections.Generic;

namespace NBase.NProcess.NUpdater.NAgent
{
    /// <summary>
    /// Supplies collider size and coordinate conversion for detecting agents on screen.
    /// </summary>
    public interface IHandler
    {
        int GetMaxCount();
        float GetColliderWidth();
        float GetColliderHeight();
        void ScreenToWorldPoint(Vector3 screenPosition, out Vector3 worldPosition);
        
        /// <summary>
        /// Returns false while initialization is still running, because detection cannot run then.
        /// </summary>
        bool CanDetect(); //동시에  초기화 처리를 하기 때문에 Detect 처리를 못할 경우가 있음

        /// <summary>
        /// Receives the handles of the agents that were detected.
        /// </summary>
        void OnDetect(List<uint> listDetectedHandle);
    }
}
