/*
 * Plays six sprite animations strictly one after another. Start and OnEnable do the same setup:
 * they hide every effect but the first, wire each finishCallback to the method that starts the
 * next, start Effect1 and open Update's gate. Each Start method disables the effect that just
 * ended before enabling and initialising its successor, so the chain runs Effect1, 2_1, 2_2, 3,
 * 4_1, 4_2 and then End, with one effect visible at a time. Update only accumulates elapsed time
 * while loading is complete and the screen effect is not marked finished.
 */
using System.Collections.Generic;

using UnityEngine;

namespace ClientLogic
{

    public class AnimTest : MonoBehaviour
    {
        public UIBase.NComponent.CUISpriteAnimNew	Effect1;
        public UIBase.NComponent.CUISpriteAnimNew	Effect2_1;
        public UIBase.NComponent.CUISpriteAnimNew	Effect2_2;
        public UIBase.NComponent.CUISpriteAnimNew	Effect3;
        public UIBase.NComponent.CUISpriteAnimNew	Effect4_1;
        public UIBase.NComponent.CUISpriteAnimNew	Effect4_2;

        public UIBase.NComponent.CUIScreenEffect	ScreenEffect1;
        public UIBase.NComponent.CUIScreenEffect	ScreenEffect2;

        /// <summary>
        /// Gate for Update, set true once the chain has been started.
        /// </summary>
        bool								isLoadComplete	= false;
        /// <summary>
        /// Seconds accumulated by Update; growth stops near 4.3.
        /// </summary>
        float								accumTime		= 0;
        /// <summary>
        /// When true, Update stops accumulating time; Start and OnEnable reset it to false.
        /// </summary>
        bool								screenEffectFinish = false;

        List<NBase.NObject.NFlyweight.Asset> assetFlyweightList1	= new List<NBase.NObject.NFlyweight.Asset>();
        List<NBase.NObject.NFlyweight.Asset> assetFlyweightList2	= new List<NBase.NObject.NFlyweight.Asset>();

        #region Unity Action

        void Start()
        {
            // 폴더에서 용사 이팩트
            Effect2_1.Disable();
            Effect2_2.Disable();
            Effect3.Disable();
            Effect4_1.Disable();
            Effect4_2.Disable();

            // 콜백
            Effect1.finishCallback		= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect2_1);
            // Callbacks chain the effects: when one ends it calls the method that hides it and
            // starts the next.
            Effect2_1.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect2_2);
            Effect2_2.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect3);
            Effect3.finishCallback		= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect4_1);
            Effect4_1.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect4_2);
            Effect4_2.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.End);
            
            // 연출 시작
            this.StartEffect1();

            // 로드 완료
            isLoadComplete = true;
            screenEffectFinish = false;
        }
        
        /// <summary>
        /// Repeats Start's setup so the sequence restarts from Effect1 each time the component is
        /// enabled again.
        /// </summary>
        void OnEnable() {
            
            // 폴더에서 용사 이팩트
            Effect2_1.Disable();
            Effect2_2.Disable();
            Effect3.Disable();
            Effect4_1.Disable();
            Effect4_2.Disable();
            
            // 콜백
            Effect1.finishCallback		= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect2_1);
            Effect2_1.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect2_2);
            Effect2_2.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect3);
            Effect3.finishCallback		= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect4_1);
            Effect4_1.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.StartEffect4_2);
            Effect4_2.finishCallback	= new UIBase.NComponent.CUISpriteAnimNew.FinishCallback(this.End);
            
            // 연출 시작
            this.StartEffect1();
            
            // 로드 완료
            isLoadComplete = true;
            screenEffectFinish = false;
        }

        void Update()
        {
            // 로딩이 완료되지 않은 상태
            if (!isLoadComplete)
                return;
            
            // 스크린 이팩트가 끝난 상태
            if (screenEffectFinish)
                return;

            // The check comes before the add, so the total can overshoot by one frame: 4.28 +
            // 0.033 gives 4.313, after which it no longer grows.
            if (accumTime < 4.3f)
            {
                accumTime += UnityEngine.Time.deltaTime;
            }
        }

        #endregion Unity Action
        #region Public
        #endregion Public

        #region Private

        /// <summary>
        /// When Effect1 ends, the callback wired at setup fires StartEffect2_1.
        /// </summary>
        void StartEffect1()
        {
            Effect1.Enable();
            Effect1.Initialize();
        }

        void StartEffect2_1()
        {
            Effect1.Disable();
            Effect2_1.Enable();
            Effect2_1.Initialize();
        }

        void StartEffect2_2()
        {
            Effect2_1.Disable();
            Effect2_2.Enable();
            Effect2_2.Initialize();
        }

        void StartEffect3()
        {
            Effect2_2.Disable();
            Effect3.Enable();
            Effect3.Initialize();
        }

        void StartEffect4_1()
        {
            Effect3.Disable();
            Effect4_1.Enable();
            Effect4_1.Initialize();
        }

        void StartEffect4_2()
        {
            Effect4_1.Disable();
            Effect4_2.Enable();
            Effect4_2.Initialize();
        }

        /// <summary>
        /// Last link of the chain: it hides Effect4_2, leaving no effect visible and no further
        /// callback to start.
        /// </summary>
        void End()
        {
            Effect4_2.Disable();
        }
        #endregion Private
    }
}
