using UnityEngine;

namespace NGameObject
{
    namespace NResource
    {
        /// <summary>
        /// Loading path; only one object at a time is set up for the async asset bundle path.
        /// </summary>
        public enum LoadProcessType
        {
            RESOURCES_LOAD, //이미지, 오디오 etc
            ASSETBUNDLE_LOAD, //UI.. ETC.. (번외로 ASYNC 로드 토글 처리를 단일 객체에만 되도록 해뒀음)
            ASSETBUNDLE_LOAD_ASYNC,
        }

        /// <summary>
        /// Lower values load first; UI at 0 comes before Effect_Normal at 6.
        /// </summary>
        public enum LoadPriority
        {
            // 높은 우선순위
            UI = 0,                 //UI    
            Efffect_Skill = 1,      //스킬 이펙트
            Agent_User = 2,         //캐릭터
            Agent_ETC = 3,          //테이머, 몬스터, ETC
            Equipment = 4,          //쪼랩 에셋번들
            Buff = 5,               //버프 이펙트
            Effect_Normal = 6,      //일반 이펙트
            // 낮은 우선순위
        }
    }
}
