/*
 * A map connector that carries two sprites, one drawn when active and one when not; its owner sets
 * the length and which of the two is visible.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NFieldMap
{
    public class Line : MonoBehaviour
    {
        public CUISprite Active;
        public CUISprite Inactive;

        public void SetSize(int size)
        {
            // Only the width changes; each sprite keeps its own current height.
            Active.Sprite.SetDimensions(size, Active.Sprite.height);
            Inactive.Sprite.SetDimensions(size, Inactive.Sprite.height);
        }

        public void SetActive(bool active)
        {
            if (active == true)
            {
                Active.Enable();
                Inactive.Disable();
            }
            else
            {
                Active.Disable();
                Inactive.Enable();
            }
        }
    }
}
