/*
 * Puts a facade over the integer-keyed pool that takes a parent GameObject. Defines
 * SmartGameObject, a wrapper over a GameObject or a Texture2D that the pool tracks by id, active
 * flag, reuse count and idle start time. Most wrapper members forward to the GameObject, and do
 * nothing or return null when none is held.
 */
using UnityEngine;
using NGameObject.NResource.NPool;

namespace NGameObject.NResource
{
    public class Pool
    {
        private NGameObject.NResource.NPool.Pool pool = new NGameObject.NResource.NPool.Pool();

        public SmartGameObject Request(int id)
        {
            return pool.Request(id);
        }

        public void Return(SmartGameObject smartObject, GameObject parentObject)
        {
            // parentObject is dereferenced here, so it must not be null, even though the inner
            // pool accepts a null transform.
            pool.Return(smartObject, parentObject.transform);
        }

        public void Update()
        {
            pool.Update();
        }

        public void Clear()
        {
            pool.Clear();
        }
    }

    public class SmartGameObject
    {
        public int id;
        /// <summary>
        /// When true, Return keeps the wrapper for reuse; when false, Return destroys it.
        /// </summary>
        public bool isManaged = true;
        public bool isActive = false;
        public int usedCount = 0;
        /// <summary>
        /// Holds Time.time from the last Return; the pool's idle age is measured from this value.
        /// </summary>
        public float notusedBeginTime = 0;
        private string privateName;
        private GameObject _gameObject;
        private Texture2D _texture;

        public GameObject gameObject
        {
            // The getter is private, so outside code can only assign. The setter reads the name,
            // so assigning null throws.
            private get
            {
                return _gameObject;
            }
            set
            {
                _gameObject = value;
                privateName = _gameObject.name;
            }
        }

        public Texture2D Texture
        {
            get
            {
                return _texture;
            }
            set
            {
                // Like the GameObject setter, this reads the name, so a null texture throws.
                _texture = value;
                privateName = _texture.name;
            }
        }

        public string Name
        {
            // Reads _gameObject directly, so a wrapper holding only a texture throws here.
            get { return _gameObject.name; }
            set { gameObject.name = value; }
        }

        public Rigidbody Rigidbody
        {
            get { return gameObject.GetComponent<Rigidbody>(); }
        }


        public Transform Transform
        {
            get { return gameObject.transform; }
        }

        public int Layer
        {
            get { return gameObject.layer; }
            set { gameObject.layer = value; }
        }

        /// <summary>
        /// Prefers the GameObject's id, then the texture's, and returns -1 when neither is held.
        /// </summary>
        public int GetInstanceID()
        {
            if (null != gameObject)
            {
                return gameObject.GetInstanceID();
            }

            if (null != _texture)
            {
                return _texture.GetInstanceID();
            }

            return -1;
        }

        /// <summary>
        /// Returns null rather than an empty array when no GameObject is held.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            if (gameObject == null)
            {
                return null;
            }

            return gameObject.GetComponentsInChildren<T>();
        }

        public T GetComponent<T>() where T : Component
        {
            if (gameObject == null)
            {
                return null;
            }

            return gameObject.GetComponent<T>();
        }

        public T AddComponent<T>() where T : Component
        {
            if (gameObject == null)
            {
                return null;
            }

            return gameObject.AddComponent<T>();
        }

        public void SetActive(bool _isActive)
        {
            if (gameObject == null)
            {
                return;
            }

            // isActive changes only when a GameObject is held, so texture-only wrappers always stay
            // inactive and remain eligible for pool cleanup.
            isActive = _isActive;
            gameObject.SetActive(_isActive);
        }

        public void SetParent(Transform _transform)
        {
            if (gameObject == null)
            {
                return;
            }

            gameObject.transform.parent = _transform;
        }

        /// <summary>
        /// The GameObject is destroyed through Unity, but the texture reference is only dropped and
        /// the Texture2D is not destroyed.
        /// </summary>
        public void Destroy()
        {
            if (null != _gameObject)
            {
                GameObject.Destroy(_gameObject);
                _gameObject = null;
            }

            if (null != _texture)
            {
                _texture = null;
            }
        }

        /// <summary>
        /// Returns true when a live GameObject is held. Unity's object truthiness is also false for
        /// a GameObject that has been destroyed.
        /// </summary>
        public bool IsNullGameObject()
        {
            if (_gameObject)
                return true;
            return false;
        }
    }
}
