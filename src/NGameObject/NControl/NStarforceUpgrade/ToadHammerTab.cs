using UIBase.NComponent;
using UnityEngine;
using Logic.NFeature;
using System.Collections.Generic;

namespace NGameObject.NControl.NStarforceUpgrade
{
    /// <summary>
    /// 전이의망치 탭 컨트롤입니다.
    /// </summary>
    public class ToadHammerTab : MonoBehaviour
    {
        /// <summary>
        /// The states advance None → Start → Effect1_Update → Effect2_Update → End → None. Setting
        /// the state to Start from outside is what starts the sequence.
        /// </summary>
        [HideInInspector]
        public enum State
        {
            None,
            Start,
            Effect1_Update,
            Effect2_Update,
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
        /// 강화 결과 장비 아이콘 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public CUIItemIcon IconResult = null;

        /// <summary>
        /// 강화 결과 등급 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite GradeFrom = null;

        /// <summary>
        /// 강화 결과 등급 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite GradeTo = null;

        /// <summary>
        /// 강화 결과 등급 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite GradeResult = null;

        /// <summary>
        /// 강화 결과 잠재 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite PotentialFrom = null;

        /// <summary>
        /// 강화 결과 잠재 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite PotentialTo = null;

        /// <summary>
        /// 강화 결과  잠재 프레임 스프라이트를 얻거나 설정합니다.
        /// </summary>
        public CUISprite PotentialResult = null;

        /// <summary>
        /// 강화도 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText UpgradeFrom = null;

        /// <summary>
        /// 강화도 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText UpgradeTo = null;

        /// <summary>
        /// 강화도 텍스트를 얻거나 설정합니다.
        /// </summary>
        public CUIText UpgradeResult = null;

        /// <summary>
        /// 비어있는 몬스터 인형 설명문구을 얻거나 설정합니다..
        /// </summary>
        public CUIText Desc = null;

        /// <summary>
        /// 장비 골라오기 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton ButtonItemSelect = null;

        /// <summary>
        /// 이전하기 버튼을 얻거나 설정합니다.
        /// </summary>
        public CUIButton ButtonTransmission = null;

        /// <summary>
        /// 첫번째 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim Effect1 = null;

        /// <summary>
        /// 두번째 이펙트를 얻거나 설정합니다.
        /// </summary>
        public CUISpriteAnim Effect2 = null;

        /// <summary>
        /// 강화도 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject UpgradeFromObject = null;
        /// <summary>
        /// This is the destination upgrade-level object, paired with UpgradeFromObject.
        /// </summary>
        public GameObject UpgradeToObject = null;

        /// <summary>
        /// 강화도 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject UpgradeResultObject = null;

        /// <summary>
        /// 강화를 가져가기에 따른 인풋 블록 활성화 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject InputblockForward = null;

        /// <summary>
        /// 빈 몬스터 인형 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject EmptyTo = null;

        /// <summary>
        /// 결과 몬스터 인형 오브젝트를 얻거나 설정합니다.
        /// </summary>
        public GameObject EmptyResult = null;
        #endregion

        #region Member
        [HideInInspector]
        public State state = State.None;

        [HideInInspector]
        public Item SrcItem;
        [HideInInspector]
        public Item DstItem;
        [HideInInspector]
        public string IconFromName;
        [HideInInspector]
        float accumTime = 0.0f;
        [HideInInspector]
        float descShowTime = 3.0f;
        [HideInInspector]
        int descIndex = 1;
        [HideInInspector]
        Queue<string> queueDesc = new Queue<string>();
        #endregion

        /// <summary>
        /// Start loads every description message from the table into a queue. The queue is then
        /// cycled in Desc for as long as the tab exists.
        /// </summary>
        public void Start()
        {
            var container = ClientLogic.Table.NFlyweight.NUpgrade.ToadHammerDesc.Static.Instance.Container;

            foreach (Swift.Infra.NFlyweight.AFlyweight iela in container)
            {
                var entry = iela as ClientLogic.Table.NFlyweight.NUpgrade.ToadHammerDesc.Flyweight;
                // Each entry's language key is resolved to its message text when the tab starts.
                string msg = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(entry.Language.Value);

                queueDesc.Enqueue(msg);
            }

            // The first message is shown right away and moved to the back of the queue, so the
            // first rotation shows the second message. With a single message, the same text keeps
            // being shown.
            if (queueDesc.Count != 0)
            {
                // 초기 첫번째 디스크립션 설정
                var firstMsg = queueDesc.Dequeue();
                queueDesc.Enqueue(firstMsg);
                Desc.SetText(firstMsg, false);
            }
        }

        /// <summary>
        /// Update does two things: it cycles the description text, and it drives the transfer
        /// effect state machine.
        /// </summary>
        public void Update()
        {
            // 빈 리스트 -> 아무것도 안함
            if (queueDesc.Count == 0)
            {
                // no-op.
            }
            else
            {
                // desc.
                if (accumTime > descShowTime)
                {
                    // The next message is shown once accumTime exceeds descShowTime (3 seconds).
                    // Because the timer resets to 0 and then keeps accumulating, each message
                    // stays up for slightly more than 3 seconds.
                    var q = queueDesc.Dequeue();
                    queueDesc.Enqueue(q);
                    Desc.SetText(q, false);
                    accumTime = 0.0f;
                }
                accumTime += Time.deltaTime;
            }

            // With no sequence running, only the description rotation above takes place.
            if (state == State.None)
                return;

            if (state == State.Start)
            {

                // Effect1 is enabled before it is initialized, so it restarts from its first frame
                // each time the sequence begins.
                Effect1.Enable();
                Effect1.Initialize();
                // 입력 블럭 활성화
                InputblockForward.SetActive(true);

                // 사운드 생성
                NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Sound/Upgrade/transmission", true);

                NBase.NObject.Static.Instance.SceneSound.PlayUIEffect(asset);

                // Start lasts a single frame. From the next frame on, the machine waits on
                // Effect1.
                state = State.Effect1_Update;

            }
            else if (state == State.Effect1_Update)
            {
                if (Effect1.IsFinished == false)
                    return;
                // Effect2 starts only after Effect1 has finished, so the two effects play one
                // after the other and never overlap.
                Effect1.Disable();
                Effect2.Enable();
                Effect2.Initialize();
                state = State.Effect2_Update;
            }
            else if (state == State.Effect2_Update)
            {
                if (Effect2.IsFinished == false)
                    return;
                // End runs on the frame after Effect2 finishes.
                state = State.End;
            }
            else if (state == State.End)
            {

                Effect2.Disable();
                // 입력블럭 비활성화
                InputblockForward.SetActive(false);
                // The success screen is given DstItem, the item that receives the upgrade.
                NGameProcess.NField.NFunction.StarforceUpgrade.OpenToadHammerSuccess(DstItem);
                // Returning to None makes the sequence run once for each time the state is set to
                // Start.
                state = State.None;
            }


        }
    }
}
