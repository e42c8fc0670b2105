/*
 * Wraps one instance of a guide prefab that is loaded once and shared. The instance is parented
 * under a given object, moved to a given layer and starts hidden. Until Initialize runs,
 * SetPosition and SetActive do nothing and IsActive returns false.
 */
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
   public class WarpGuide
    {		
        public WarpGuide()
        {

		}
		
		GameObject gameObject;
		
		static Object s_warpGuide = null;
		public void Initialize( GameObject parent, int layer)
        {
            if (null == s_warpGuide)
			{
				s_warpGuide = Resources.Load("UI_Hud/WarpGuide/WarpGuide", typeof(GameObject));
			}

			GameObject obj = Object.Instantiate(s_warpGuide) as GameObject;
			gameObject = obj;					         
			gameObject.transform.parent = parent.transform;							
			Layer.ChangeLayersRecursively(gameObject.transform, layer);
			gameObject.SetActive(false);
		}
		
		public void SetPosition(Vector2 position)
        {
			// The 170-unit upward offset is applied to the local copy. The Vector2 becomes a world
			// position with z set to 0.
			position.y += 170;
			if (null == gameObject)
				return;
			gameObject.transform.position = position;
		}

		public void SetActive(bool active)
        {
			if (null == gameObject)
				return;
			gameObject.SetActive(active);
		}
		
		public bool IsActive()
        {
			if (null == gameObject)
				return false;
			// This is also false while any parent is inactive, even if the guide itself is set
			// active.
			return gameObject.activeInHierarchy;
		}
    }
}
