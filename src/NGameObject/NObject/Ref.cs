using UnityEngine;

namespace NGameObject.NObject
{
    /// <summary>
    /// 안전한 게임 오브젝트 타입의 참조를 가져온다.
    /// </summary>
    /// <typeparam name="T">참조 타입</typeparam>
    public class Ref<T> where T : Object
    {
        #region 멤버 변수
        /// <summary>
        /// 게임 오브젝트 인스턴스
        /// </summary>
        private T instance = null;
        /// <summary>
        /// 게임 오브젝트 인스턴스의 InstanceID
        /// </summary>
        private int instanceID = -1;
        #endregion

        #region 생성자
        /// <summary>
        /// 생성자입니다.
        /// </summary>
        /// <param name="instance">게임 오브젝트 인스턴스</param>
        public Ref(T instance)
        {
            this.instance = instance;
            // Throws if the instance is null. Construct this only with a live object.
            this.instanceID = instance.GetInstanceID();
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// 사용 중인 게임 오브젝트 인스턴스
        /// </summary>
        public T Instance
        {
            get
            {
                // Uses Unity's overloaded comparison, which also treats a destroyed object as
                // null.
                if (null == this.instance)
                {
                    return null;
                }

                if (this.instance.GetInstanceID() != this.instanceID)
                {
                    return null;
                }

                return this.instance;
            }
        }
        #endregion
    }
}
