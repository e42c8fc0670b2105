/*
 * Grid drawer that satisfies IDraw with no behaviour: every method is empty, IsOn only stores its
 * value, and IsActive always returns false.
 */
using ClientLogic.NDebug;
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    /// Grid 그리기
    /// </summary>
    public class DrawGrid : IDraw
    {

        public DrawGrid()
        {
        }

        #region IDraw
        public bool IsOn
        {
            get;
            set;
        }

        public void Initialize()
        {
        }

        public void Terminate()
        {
        }

        public void Draw()
        {
        }

        public bool IsActive()
        {
            return false;
        }

        public void SetActive(bool isActive)
        {
        }
        #endregion

    }
}
