/*
 * Drives per-frame logic for objects that are not MonoBehaviours. ALogicObjectComponent2.Combine
 * creates a GameObject for a logic object, builds the component with new, and registers both with
 * a LogicComponentManager. The manager then calls BaseStart once and BaseUpdate each frame while
 * the GameObject is active. It calls BaseOnDestroy once it finds the GameObject gone.
 * ALogicObjectComponent takes the other path: its component is a real MonoBehaviour attached to
 * the new GameObject, so Unity calls it directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NBase
{
    public abstract class ALogicObject
    {
        /// <summary>
        /// Three queues carry objects through their life: startQueue holds newly added objects,
        /// objectQueue holds those being updated this frame, and aliveQueue collects the survivors
        /// for the next frame.
        /// </summary>
        public class LogicComponentManager : MonoBehaviour
        {
            private Queue<ALogicObject> startQueue = new Queue<ALogicObject>();
            private Queue<ALogicObject> objectQueue = new Queue<ALogicObject>();
            private Queue<ALogicObject> aliveQueue = new Queue<ALogicObject>();

            /// <summary>
            /// Attaches the component to the logic object and schedules it; Start runs at this
            /// manager's next Update, not immediately.
            /// </summary>
            public void AddComponent(ALogicObject logicObject, ILogicComponent component)
            {
                startQueue.Enqueue(logicObject);
                logicObject.component = component;
            }
            #region unity function

            void Awake()
            {
                NObject.Fader.onSceneHidden += OnSceneHidden;
            }
            
            /// <summary>
            /// TrimExcess releases spare capacity left behind after many objects passed through; it
            /// does not change the contents.
            /// </summary>
            void OnSceneHidden()
            {
                startQueue.TrimExcess();
                objectQueue.TrimExcess();
                aliveQueue.TrimExcess();
            }

            void Trim()
            {
                
            }

            void Update()
            {
                // New objects start before any updates in the same frame, so a component added
                // since the last frame gets Start and then Update within a single Update call.
                while (startQueue.Count > 0)
                {
                    var obj = startQueue.Peek();
                    startQueue.Dequeue();

                    // Unity's overloaded null check also treats a destroyed GameObject as null;
                    // such an object is dropped with neither Start nor OnDestroy.
                    if (null == obj.GameObject)
                    { 
                        continue;
                    }

                    // The object is queued before Start runs, so an object whose Start throws is
                    // still updated.
                    objectQueue.Enqueue(obj);

                    try
                    {
                        obj.component.BaseStart();
                    }
                    catch (System.Exception e)
                    {
                        // Exceptions are reported and logged so that one failing component does
                        // not stop the rest of the queue.
                        Crittercism.LogHandledException(e);
                        UnityEngine.Debug.LogError(e);
                    }
                }

                while (objectQueue.Count > 0)
                {
                    var obj = objectQueue.Peek();
                    objectQueue.Dequeue();

                    // A destroyed object gets OnDestroy once and is not carried into aliveQueue,
                    // which ends its life here.
                    if (null == obj.GameObject)
                    {
                        obj.component.BaseOnDestroy();
                        continue;
                    }

                    // Inactive objects are still kept alive; they only skip Update for this frame.
                    aliveQueue.Enqueue(obj);

                    if ((false == obj.GameObject.activeInHierarchy) || (false == obj.GameObject.activeSelf))
                    { continue; }

                    try
                    {
                        obj.component.BaseUpdate();
                    }
                    catch (System.Exception e)
                    {
                        Crittercism.LogHandledException(e);
                        UnityEngine.Debug.LogError(e);
                    }
                
                }

                // The swap makes the survivors next frame's work list and reuses the emptied queue
                // as the new collector, so no new queue is allocated.
                Queue<ALogicObject> swapQueue = objectQueue;
                objectQueue = aliveQueue;
                aliveQueue = swapQueue;
            }
            #endregion
        }

        public interface ILogicComponent
        {
            // 주의: LogicComponentManager 에서 호출한다. 사용시 주의!
            void BaseStart();
            void BaseOnDestroy();
            void BaseUpdate();
        }
        /// <summary>
        /// Set by LogicComponentManager.AddComponent when the object is registered.
        /// </summary>
        protected ILogicComponent component { get; set; }
        
        public GameObject gameObject;
        public GameObject GameObject 
        {
            get { return gameObject; }
            set { gameObject = value; }
        }

        protected ALogicObject()
        {
        }

	}

	public abstract class ALogicObjectComponent<TLogicObject> : MonoBehaviour
        where TLogicObject : ALogicObject
	{
		
		protected ALogicObjectComponent()
		{
		}

		public TLogicObject LogicObject { get; set; }

		/// <summary>
		/// Creates a child GameObject at the parent's local origin and attaches TComponent as a
		/// Unity component, so Unity itself calls its messages.
		/// </summary>
		public static TComponent Combine<TComponent>(GameObject parent, TLogicObject logicObject, string name = null)
			where TComponent : ALogicObjectComponent<TLogicObject>
		{
            logicObject.GameObject = new GameObject();

			Transform transform = logicObject.GameObject.transform;
			transform.parent = parent.transform;
			transform.localPosition = Vector3.zero;

			TComponent component = logicObject.GameObject.AddComponent<TComponent>();
			component.LogicObject = logicObject;

			return component;
		}
	}

    public abstract class ALogicObjectComponent2<TLogicObject> : ALogicObject.ILogicComponent
        where TLogicObject : ALogicObject
    {
        public GameObject gameObject { get; private set; }

        public Transform transform
        {
            get 
            {
                if (null == gameObject)
                { return null; }
                
                return gameObject.transform;
            }
        }

        protected ALogicObjectComponent2()
        {
        }

        public TLogicObject LogicObject { get; set; }

        public static TObject Instantiate<TObject>(TObject obj)
            where TObject : UnityEngine.Object
        {
            return UnityEngine.Object.Instantiate(obj) as TObject;
        }
        
        /// <summary>
        /// Unlike ALogicObjectComponent.Combine, this creates the component as a plain object with
        /// new, so Unity never calls its Start or Update; the manager from Static.Instance drives
        /// it instead.
        /// </summary>
        public static TComponent Combine<TComponent>(GameObject parent, TLogicObject logicObject, string name = null)
            where TComponent : ALogicObjectComponent2<TLogicObject>, new()
        {
            logicObject.GameObject = new GameObject();

            Transform transform = logicObject.GameObject.transform;
            transform.parent = parent.transform;
            transform.localPosition = Vector3.zero;

            TComponent component = new TComponent();
            // LogicObject is set right after registration, and Start runs later from the manager's
            // Update, so Start sees both gameObject and LogicObject already set.
            component.gameObject = logicObject.GameObject;

            Static.Instance.LogicComponentManager.AddComponent(logicObject, component);

            component.LogicObject = logicObject;
            
            return component;
        }

        #region unity function
        public virtual void Start() { }
        public virtual void Update() { }
        public virtual void OnDestroy() { }

        /// <summary>
        /// Entry points called by the manager; subclasses override Start, Update and OnDestroy
        /// rather than these.
        /// </summary>
        public void BaseStart() { Start(); }
        public void BaseOnDestroy() { OnDestroy(); }
        public void BaseUpdate() { Update(); }
        #endregion

        #region cs function
        public void Destroy(GameObject gameObject)
        { 
            GameObject.Destroy(gameObject);
        }
        #endregion

    }
}
