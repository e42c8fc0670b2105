using Logic.NFeature;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 전이 탭 컨트롤입니다.
    /// </summary>
    public class TransmissionTab : MonoBehaviour
    {
        /// <summary>
        /// The states advance None → Start → Update → End → None. Setting the state to Start from
        /// outside starts the effect.
        /// </summary>
        [HideInInspector]
        public enum State
        {
            None,
            Start,
            Update,
            End
        }

        #region External

        /// <summary>
        /// 파괴된 장비 아이콘 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public CUIItemIcon IconFrom = null;

        /// <summary>
        /// 강화 결과 장비 아이콘 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public CUIItemIcon IconTo = null;

        /// <summary>
        /// 장비 골라오기 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton ButtonItemSelect = null;

        /// <summary>
        /// 이전하기 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton ButtonTransmission = null;

        /// <summary>
        /// 이전 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim Effect = null;

        /// <summary>
        /// 강화를 가져가기에 따른 인풋 블록 활성화 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject InputblockForward = null;

        #endregion

        #region Member
        [HideInInspector]
        public State state = State.None;

        // 사라지는 아이템 텍스쳐 교체를 위해
        [HideInInspector]
        public Item destroyedItem;

        // 들어가는 아이템 텍스쳐 교체를 위해
        [HideInInspector]
        public Item transmissionItem;

        #endregion

        /// <summary>
        /// Update drives the transfer effect one step per frame while the state is not None.
        /// </summary>
        public void Update()
        {
            if (state == State.None)
                return;

            if (state == State.Start)
            {
                Effect.Enable();
                // The effect is enabled and then initialized, so it replays from its start each
                // time the sequence runs.
                Effect.Initialize();
                // 입력 블럭 활성화
                InputblockForward.SetActive(true);
                // 사운드 생성
                NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Upgrade/transmission", true);

                NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);
                state = State.Update;

            }
            else if (state == State.Update)
            {
                // The machine waits here every frame until the effect reports that it has
                // finished.
                if (Effect.IsFinished == false)
                    return;
                Effect.Disable();
                state = State.End;
            }
            else if (state == State.End)
            {

                Effect.Disable();
                // 입력블럭 비활성화
                InputblockForward.SetActive(false);
                // The success screen is given transmissionItem, the item that receives the
                // upgrade.
                NGameProcess.NField.NFunction.StarforceUpgrade.OpenTransmissionSuccess(transmissionItem);
                // Returning to None makes the sequence run once for each time the state is set to
                // Start.
                state = State.None;
            }


        }
    }
}
