/*
 * Plays a short effect before showing a result, driven by a state machine in Update. In the Start
 * state it locks the keyboard, sizes the UI forward camera from the game camera and clones Effect
 * under the window's game entity on the UI_Forward_2 layer. It also hides UIRoot at that step. The
 * Update state waits until about 0.85 seconds of frame time have accumulated. The End state then
 * unlocks the keyboard and shows UIRoot again before returning to None. OnDestroy destroys the
 * cloned effect.
 */
using UnityEngine;
using NGameObject.NObject.NField;
using NGameObject.NObject;

using UIBase.NComponent;
using NGameProcess.NField.NHandler.NControl;
using NBase.NProcess.NUpdater;

namespace NGameObject.NControl
{
    public class RoyalStyleResultPopup : IControl
    {
        #region Member/Nested
        [HideInInspector] public State eState;
        [HideInInspector] private GameObject clonedEffect;
        [HideInInspector] private float accumTime;
		#endregion
		
		#region Member Nested
		// 스타일 뽑기에 결과 획득 독 연출
        public CUISprite Icon = null;
        public CUISprite LabelIcon = null;
        public CUIButton RetryButton;
        public CUIButton ConfirmButton;
        public CUIText ItemName;
        public CUIText PartsName;
        public CUIText Count;
        public CUIText Period;
        public GameObject UIRoot;
        public GameObject Effect;

        /// <summary>
        /// Each Update call handles one state: Start runs once and moves to Update, Update stays
        /// until the wait has passed, and End runs once and returns to None.
        /// </summary>
        public enum State
        {
            None,
            Start,
            Update,
            End
        }
        #endregion

        #region Method
        public override void SetBackButton() 
		{
			StackBackButton.Push(ConfirmButton);
		}
        #endregion

        #region System method
        public void OnDestroy()
		{
			Destroy(clonedEffect);

			clonedEffect = null;
		}

		public void Update()
		{
			if (eState == State.None)
			{
				return;
			}

			if (eState == State.Start)
			{
				Keyboard.Lock();

				Field field = NGameObject.NObject.Static.Instance.Field;

				float orthographicSize = field.Camera.GameCamera.orthographicSize;
				// The UI camera's size is 0.025 of the game camera's; for example, 400 becomes 10.
				field.Camera.UIForward2Camera.orthographicSize = orthographicSize * 0.025f;

				clonedEffect = Instantiate(Effect) as GameObject;
				clonedEffect.SetActive(true);
				clonedEffect.transform.parent = field.Window.Form.GameEntity.GameObject.transform;

				NObject.NField.Layer.ChangeLayersRecursively(clonedEffect.transform, NObject.NField.Layer.UI_Forward_2);
				UIRoot.SetActive(false);

				eState = State.Update;
			}
			else if (eState == State.Update)
			{
				if (accumTime < 0.85f)
				{
					accumTime += Time.deltaTime;
					return;
				}

				eState = State.End;
			}
			else if (eState == State.End)
			{
				Keyboard.Unlock();
				UIRoot.SetActive(true);
				eState = State.None;
			}
		}
		#endregion
	}
}
