namespace NGameObject.NObject.NField.NControl
{
    /// <summary>
    /// [NGameObject.NObject.NField.NControl.BeautyShopRandomEffect]
    /// </summary>
    public class BeautyShopRandomEffect : AObjectControl
    {
        /// <summary>
        /// 애니메이션 정보
        /// </summary>
        public class AnimInfo
        {
            /// <summary>
            /// 상태
            /// </summary>
            public enum EState
            {
                /// <summary>
                /// 대기
                /// </summary>
                Idle,

                /// <summary>
                /// 시작
                /// </summary>
                Start,

                /// <summary>
                /// 과정
                /// </summary>
                Process,

                /// <summary>
                /// 종료
                /// </summary>
                Finish
            }

            /// <summary>
            /// 시작 시간
            /// </summary>
            private float startTime;

            /// <summary>
            /// 종료 시간
            /// </summary>
            private float endTime;

            /// <summary>
            /// 이전 상태
            /// </summary>
            private EState prevState;

            /// <summary>
            /// 생성자
            /// </summary>
            /// <param name = "startTime"></param>
            /// <param name = "timeLength"></param>
            public AnimInfo(float startTime, uint timeLength)
            {
                // Times are in the realtimeSinceStartup scale, so startTime must come from the
                // same clock to keep elapsed time meaningful.
                this.startTime = startTime;
                // The length is added as whole seconds, so a length of 3 from a start of 10.5
                // gives an end of 13.5.
                this.endTime = startTime + (float)timeLength;
            }

            /// <summary>
            /// 경과 시간
            /// </summary>
            private float elapsedTime
            {
                get
                {
                    // Real time keeps running while Time.timeScale is zero, so paused or slowed
                    // game time does not stretch the animation.
                    return UnityEngine.Time.realtimeSinceStartup - this.startTime;
                }
            }

            /// <summary>
            /// 비율
            /// </summary>
            private float ratio
            {
                get
                {
                    // A length of zero makes the divisor zero, so the ratio becomes infinity,
                    // negative infinity or NaN; a NaN ratio passes neither bound check and falls
                    // through to Start or Process.
                    return this.elapsedTime / (this.endTime - this.startTime);
                }
            }

            /// <summary>
            /// 시작 시간
            /// </summary>
            public float StartTime
            {
                get
                {
                    return this.startTime;
                }
            }

            /// <summary>
            /// 종료 시간
            /// </summary>
            public float EndTime
            {
                get
                {
                    return this.endTime;
                }
            }

            /// <summary>
            /// 경과 시간
            /// </summary>
            public float ElapsedTime
            {
                get
                {
                    return this.elapsedTime;
                }
            }

            /// <summary>
            /// 비율
            /// </summary>
            public float Ratio
            {
                get
                {
                    return this.ratio;
                }
            }

            /// <summary>
            /// 상태
            /// </summary>
            /// <returns></returns>
            public EState GetState()
            {
                // The state depends on the previous call, so this is meant to be polled once per
                // update; calling it twice in one frame turns a Start into a Process.
                if (this.ratio < 0.0f)
                {
                    this.prevState = EState.Idle;

                    return EState.Idle;
                }
                else if (this.ratio > 1.0f)
                {
                    this.prevState = EState.Finish;

                    return EState.Finish;
                }
                else if (this.prevState == EState.Idle)
                {
                    this.prevState = EState.Start;

                    return EState.Start;
                }
                else
                {
                    this.prevState = EState.Process;

                    return EState.Process;
                }
            }
        }

        /// <summary>
        /// 블라인드 정보
        /// </summary>
        public AnimInfo BlindInfo;

        /// <summary>
        /// 캐릭터 정보
        /// </summary>
        public AnimInfo CharacterInfo;

        /// <summary>
        /// NPC 정보
        /// </summary>
        public AnimInfo NpcInfo;

        /// <summary>
        /// 이펙트 정보
        /// </summary>
        public AnimInfo EffectInfo;

        /// <summary>
        /// 권한 갱신 여부
        /// </summary>
        public bool IsPermissionUpdate;

        /// <summary>
        /// npc 애니메이션 갱신 시간
        /// </summary>
        public float npcAnimUpdateTime;

        /// <summary>
        /// 왼쪽 npc 애니메이션 여부
        /// </summary>
        public bool isLeftNpcAnim;

        /// <summary>
        /// 초점 NPC
        /// </summary>
        public Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight FocusNpc;

        /// <summary>
        /// NPC 크리처
        /// </summary>
        public Creature NpcCreature;

        /// <summary>
        /// 연출용 NPC 크리처
        /// </summary>
        public Creature AnimNpcCreature;

        /// <summary>
        /// 사용자 크리처
        /// </summary>
        public Creature UserCreature;

        /// <summary>
        /// 새 사용자 크리처
        /// </summary>
        public Creature NewUserCreature;

        /// <summary>
        /// 시작 시간
        /// </summary>
        public float StartTime;

        /// <summary>
        /// 복합 트리 시작 위치
        /// </summary>
        public UnityEngine.Vector3 ComplexTreeStartPosition = new UnityEngine.Vector3(0, 90, 0);

        /// <summary>
        /// 새 커스터마이즈 언어
        /// </summary>
        public string NewCustomizeLanguageCode = string.Empty;

        /// <summary>
        /// 쿠폰 여부
        /// </summary>
        public bool IsCoupon;

        /// <summary>
        /// 컨트롤
        /// </summary>
        public new NGameObject.NControl.BeautyShopRandomEffect Control
        {
            get
            {
                return base.GetControl() as NGameObject.NControl.BeautyShopRandomEffect;
            }
        }
    }
}
