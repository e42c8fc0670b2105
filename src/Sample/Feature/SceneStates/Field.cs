/*
 * Scene state whose OnEntry and OnExit hooks are empty, so switching here runs only the old
 * state's exit.
 */
using UnityEngine;

namespace Sample.Feature.SceneStates {
    internal class Field : IState {

        #region constructor

        #endregion

        #region IState implements

        public void OnEntry(Scene scene) {

        }

        public void OnExit(Scene scene) {

        }

        #endregion
    }
}
