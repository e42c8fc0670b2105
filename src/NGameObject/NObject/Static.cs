/*
 * Holds the process-wide singleton that ties together the scene objects Logo, Title, Lobby and
 * Field with long-lived data: a separate NStatic.Static, the System holder, the animation set, a
 * creature animation container and a font. The scene objects stay null until assigned. The
 * constructor is private, so Instance is the only way in. TPC.GetParts maps a character part name
 * to the folder name for its overlay parts.
 */
namespace NGameObject.NObject
{
    using UnityEngine;

    /// <summary>
    /// 정적 객체 캐싱 정보
    /// </summary>
    public class Static
    {
        #region 멤버 변수
        private Logo logo;
        private Title title;
        private Lobby lobby;
        private Field field;
        /// <summary>
        /// This is its own NStatic.Static, not NStatic.Static.Instance, so state set on one is not
        /// seen through the other.
        /// </summary>
        private NStatic.Static global = new NStatic.Static();
        /// <summary>
        /// System here is NGameObject.NObject.System, which hides the System namespace inside this
        /// namespace. This is why the framework is reached as global::System below.
        /// </summary>
        private System system = new System();
        #endregion

        #region 생성자
        /// <summary>
        /// 생성자입니다.
        /// </summary>
        Static()
        {
            // The field initializers for global and system have already run before these
            // assignments.
            AnimationSet = new TAnimationSet();
            CreatureAnimationContainer = new Creature.Animation.Container();

            
            Font = new Font();
        }
        #endregion

        #region static 변수
        /// <summary>
        /// Built when this type is initialized, so NStatic.Static, System and its Network are
        /// constructed then as well.
        /// </summary>
        static Static instance = new Static();
        #endregion

        #region static 프로퍼티
        /// <summary>
        /// 정적 인스턴스
        /// </summary>
        public static Static Instance
        {
            get
            {
                return instance;
            }
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// 애니메이션 셋
        /// </summary>
        public TAnimationSet AnimationSet
        {
            get; private set;
        }
        /// <summary>
        /// Global 데이터
        /// </summary>
        public NStatic.Static Global
        {
            get
            {
                return this.global;
            }
        }
        /// <summary>
        /// System 데이터
        /// </summary>
        public System System
        {
            get
            {
                return this.system;
            }
        }
        /// <summary>
        /// 개체 애니메이션 컨테이너
        /// </summary>
        public Creature.Animation.Container CreatureAnimationContainer
        {
            get; private set;
        }
        /// <summary>
        /// 폰트
        /// </summary>
        public Font Font
        {
            get;
            private set;
        }
        /// <summary>
        /// 로고
        /// </summary>
        public Logo Logo
        {
            get { return this.logo; }
            set { this.logo = value; }
        }
        /// <summary>
        /// 타이틀
        /// </summary>
        public Title Title
        {
            get { return this.title; }
            set { this.title = value; }
        }
        /// <summary>
        /// 로비
        /// </summary>
        public Lobby Lobby
        {
            get { return this.lobby; }
            set { this.lobby = value; }
        }
        /// <summary>
        /// 필드
        /// </summary>
        public Field Field
        {
            get
            {
                return this.field;
            }
            set
            {
                this.field = value;
            }
        }
        #endregion

        #region 서브 클래스
        /// <summary>
        /// 애니메이션 셋
        /// </summary>
        public class TAnimationSet
        {
            /// <summary>
            /// 생성자입니다.
            /// </summary>
            public TAnimationSet()
            {
                // PC is created once here and has a private setter, so it does not change after
                // construction.
                PC = new TPC();
            }
            /// <summary>
            /// PC 개체
            /// </summary>
            public TPC PC
            {
                get;
                private set;
            }

            /// <summary>
            /// PC 개체
            /// </summary>
            public class TPC
            {
                static global::System.Collections.Generic.Dictionary<string, int> amk;

                /// <summary>
                /// 생성자입니다.
                /// </summary>
                public TPC()
                {
                }

                /// <summary>
                /// OverlayParts 파트 폴더 명 가져오기
                /// </summary>
                /// <param name="node">Node</param>
                /// <returns>폴더 명</returns>
                public string GetParts(ClientLogic.NXml.NCharacter.CharacterSetting.Node node)
                {
                    // For example, Hair gives Front, Face gives Default and Pants gives Stand 2.
                    // Matching is exact and case-sensitive, so "hair" falls to the default branch.
                    string result;

                    switch (node.Name)
                    {
                        case "SkinHead":
                        case "BackHair":
                        case "HairBelowCap":
                        case "Hair":
                        case "HairOverHead":
                            {
                                result = "Front";
                            }
                            break;

                        case "Face":
                            {
                                result = "Default";
                            }
                            break;

                        case "Clothes":
                        case "Pants":
                        case "SkinBody":
                        case "SkinLeftArm":
                        case "SkinRightArm":
                        case "SkinLeftHand":
                        case "SkinRightHand":
                        case "Weapon":
                        case "LeftArm":
                        case "RightArm":
                            {
                                result = "Stand 2";
                            }
                            break;

                        // Any other name, including a null Name, is logged and still returns Stand
                        // 2, so every call yields a folder name.
                        default:
                            Debug.Log("Wrong Parts " + node.Name);

                            result = "Stand 2";

                            break;
                    }

                    return result;
                }
            }
        }
        #endregion
    }
}
