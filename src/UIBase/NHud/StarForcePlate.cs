/*
 * Shows user and world star force counts on a plate that follows a target and hides itself once a
 * set number of real-time seconds has passed since SetActive(true) or InitTimer.
 */
using UnityEngine;
using NGameObject;
using NGameObject.NObject.NField;
using UIBase.NComponent;

namespace UIBase.NHud{
	public class StarForcePlate : IHud{
		public CUIText UserStarForceCountLabel;
		public CUIText WorldStarForceCountLabel;

		private float startVisibleTime = 0f;
		private int visibleTime = 0;

		public bool IsActive = false;

		public void SetStarForceLabel(int userStarForceCount, int worldStarForceCount){
			UserStarForceCountLabel.SetText("[FE0000]"+userStarForceCount, false);
			WorldStarForceCountLabel.SetText("[FFFFFF]"+worldStarForceCount, false);
		}
		public bool IsVisibleTIme{
			get{
				float currentTime = Time.realtimeSinceStartup;
				float elapsedTime = currentTime-startVisibleTime;
				// With visibleTime 3 and a start at 10.0, the plate is still visible at 13.0 but
				// not at 13.5; at the default of 0 it expires almost at once.
				if(elapsedTime > visibleTime){
					return false;
				}else{
					return true;
				}
			}
		}
		public void SetActive(bool active){
			this.IsActive = active;
			if(active){
				startVisibleTime = Time.realtimeSinceStartup;
			}
		}
		public void SetVisibleTime(int second){
			visibleTime = second;
		}
		public void InitTimer(){
			if (!IsActive){
				return;
			}
			startVisibleTime = Time.realtimeSinceStartup;
		}
		
		public new void LateUpdate(){
			if(!IsVisibleTIme){
				// Only the GameObject is hidden; IsActive keeps its value.
				this.gameObject.SetActive(false);
			}
			
			if (null == _target) {
				return;
			}
			
			if (!this.gameObject.activeSelf) {
				return;
			}
			
			NGameObject.NObject.NField.Camera cameraField = NGameObject.NObject.Static.Instance.Field.Camera;
			
			this.position = _target.transform.position;
			// Projects the target position plus _offset through the game camera into viewport
			// space, then back into world space with _targetCamera, placing the plate over the
			// target on that camera.
			Vector3 posi = cameraField.GameCamera.WorldToViewportPoint(_target.transform.position + _offset);
			this.position = _targetCamera.ViewportToWorldPoint (posi);
			 
			this.position.z = -0.01f;			
			
			this.transform.position = this.position;
		}
	}
}
