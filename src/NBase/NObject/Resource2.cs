/*
 * Holds one cached image request: its pool, the bundle pair, the image name, a completion
 * callback, the tick at which it was registered, and a cache lifetime. Only GameObject and Pair
 * can change after construction; everything else is fixed by the constructor. Expiry is not
 * computed here; RegistTick and ExpireTimeLength are only stored.
 */
using UnityEngine;
using NBase.NObject.NPrivate;

namespace NBase.NObject
{
    //! 리소스2.
    public class Resource2
    {
        //! 로딩 보고.
        public delegate void LoadComplete(Resource2 resource);

        //! 생성자.
        public Resource2(GameObjectPool gameObjectPool, object pair, string imageName, LoadComplete eventer, long registTick, int expireTimeLength)
        {
            this.gameObjectPool = gameObjectPool;
            this.pair = pair;
            this.imageName = imageName;
            this.eventer = eventer;
            this.registTick = registTick;
            this.expireTimeLength = expireTimeLength;
        }

        /// <summary>
        /// Starts null and is assigned from outside through the GameObject property.
        /// </summary>
        private GameObject gameObject = null;
        public GameObject GameObject
        {
            get
            {
                return this.gameObject;
            }
            set
            {
                this.gameObject = value;
            }
        }

        /// <summary>
        /// bundle.
        /// </summary>
        private object pair = null;
        public object Pair
        {
            get
            {
                return this.pair;
            }
            set
            {
                this.pair = value;
            }
        }

        /// <summary>
        /// 파일 경로.
        /// </summary>
        private string imageName = null;
        public string ImageName
        {
            get
            {
                return this.imageName;
            }
        }

        /// <summary>
        /// 로딩 성공/실패 이벤트.
        /// </summary>
        private LoadComplete eventer = null;
        public LoadComplete Eventer
        {
            get
            {
                return this.eventer;
            }
        }

        /// <summary>
        /// 등록시 틱.
        /// </summary>
        private long registTick = 0;
        /// <summary>
        /// RegistTick is a long while ExpireTimeLength is an int, so adding them widens the length
        /// to long.
        /// </summary>
        public long RegistTick
        {
            get
            {
                return this.registTick;
            }
        }

        //! 캐쉬 유효시간.
        private int expireTimeLength = 0;
        public int ExpireTimeLength
        {
            get
            {
                return this.expireTimeLength;
            }
        }

        /// <summary>
        /// Pool.
        /// </summary>
        private GameObjectPool gameObjectPool = null;
        public GameObjectPool GameObjectPool
        {
            get
            {
                return this.gameObjectPool;
            }
        }
    }
}
