/*
 * Tracks the current scene state and switches it through the State setter. The setter calls OnExit
 * on the old state, destroys every tracked component value, clears the map, then calls OnEntry on
 * the new state. The initial Login state comes from a field initializer, so its OnEntry never
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Sample.Feature.SceneStates;

namespace Sample.Feature {
    internal class Scene : MonoBehaviour {
        #region member variables
        private IState state = SceneStates.Static.Login;
		private Dictionary<MonoBehaviour, MonoBehaviour> monoBehaviourTree = new Dictionary<MonoBehaviour, MonoBehaviour>();
        #endregion

        #region properties
        public IState State {
            get {
                return this.state;
            }
            set {
                if (state != null) {
					state.OnExit( this );

				foreach (KeyValuePair<MonoBehaviour, MonoBehaviour> iter in monoBehaviourTree)
				{
					UnityEngine.Object.Destroy(iter.Value);
				}

					monoBehaviourTree.Clear();
                }
                this.state = value;
                state.OnEntry( this );
            }
        }


        #endregion
    }
}
