/*
 * Base class for UI panels that show and hide their own GameObject. Each real state change is
 * reported to the shared depth manager on UIMain.Instance, so panel stacking follows the order in
 * which panels open and close.
 */
using UnityEngine;
using ClientLogic;
using ClientLogic.Table.NFlyweight.NUI;
using UIBase;

namespace NGameObject.NControl
{
    public abstract class IControl : MonoBehaviour
    {
        public bool IsNeedBackground;  
        public ClientLogic.Table.NFlyweight.NUI.UI.Flyweight Flyweight;
        public virtual void SetTutorial() { }
        public virtual void Enable(bool isNeedBackground = true)
        {            
            // SetBackButton runs before the early return, so calling Enable on an open panel
            // refreshes its back button without raising its depth a second time.
            SetBackButton();

            if (this.gameObject.activeSelf == true)
                return;

            this.gameObject.SetActive(true);
            UIMain.Instance.DepthManager.Raise(this.gameObject, isNeedBackground);

            SetTutorial();
        }
        public virtual void Disable()
        {
            if (this.gameObject.activeSelf == false)
                return;

            this.gameObject.SetActive(false);
            UIMain.Instance.DepthManager.Drop(this.gameObject);
        }
        public bool IsEnabled()
        {
            // Returns false while any parent is inactive, unlike the activeSelf checks that Enable
            // and Disable rely on.
            return this.gameObject.activeInHierarchy;
        }
        public abstract void SetBackButton();
    }
}
