/*
 * Holds a main tab's sub-tab control and the object that contains it.
 */
using UnityEngine;
using UIBase;
using UIBase.NComponent;

namespace NGameObject.NControl.NCristalShop.NDisplay
{
	public class MainTab : MonoBehaviour 
	{
		public CUITab SubTab;						// 서브탭
		public GameObject SubTabObject;				// 서브탭 오브젝트
	}	
}
