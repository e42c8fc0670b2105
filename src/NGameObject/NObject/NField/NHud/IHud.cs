/*
 * Stores a HUD element's target object, offset and a force-hide flag, and toggles its own game
 * object. IsValidRange projects the target position plus the offset through the field's game
 * camera and accepts viewport x and y between -1 and 1. Attach must run before IsValidRange, which
 * reads _target.
 */
namespace NGameObject.NObject.NField.NHud
{
	using UnityEngine;
	using NBase.NObject.NFlyweight;
	using NBase.NProcess.NPerform;
	
	public class IHud : MonoBehaviour
	{
		private GameObject _target;
		public Vector3 _offset;
		private bool _forceHide = false;
		private Transform transform;
		Vector3 position = new Vector3();
		
		public bool ForceHide
		{
			get
			{
				return _forceHide;
			}
			set
			{
				_forceHide = value;
			}
		}
		public GameObject TargetObject
		{
			get
			{ 
				return _target; 
			}
		}
		
		private void Awake()
		{
			// The cached transform field hides the inherited transform member inside this class.
			transform = gameObject.transform;
		}
		
		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}
		
		
		public bool IsValidRange()
		{
			Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NObject.NField.Camera camera = field.Camera;
			
			// Viewport coordinates are 0 to 1 on screen, so the -1..1 bounds below also accept
			// points up to one screen width or height past the left or bottom edge; for example, x
			// = -0.5 passes.
			Vector3 screenPos = camera.GameCamera.WorldToViewportPoint(_target.transform.position + _offset);
			
			if ( screenPos.x < -1.0f || screenPos.x > 1.0f )
			{
				return false;
			}
			if ( screenPos.y < -1.0f || screenPos.y > 1.0f )
			{
				return false;
			}

			return true;
		}
		
		
		public void Attach(GameObject target, Vector3 offset)
		{
			_target = target;
			_offset = offset;
		}
	}
}
