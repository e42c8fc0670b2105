/*
 * Lets the local player's character grab onto a vertical terrain by holding up or jump while
 * inside a VerticalTrigger. OnTriggerEnter records the trigger only for the field's own PC and
 * tries at once. OnTriggerStay retries every physics step, so pressing the key later still works.
 * TryGrab checks input, move lock, tag, flying and dead states, then finds the target terrain and
 * a vertical cell, switches the character onto it and notifies the server. A successful grab or
 * leaving the recorded trigger clears enterdTrigger, and enabling or disabling the component
 * resets it too.
 */
using Logic.NFeature.NProperty.NAction;

namespace ClientLogic.NAction
{
    public class VerticalUpTrigger : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// The trigger the local PC is inside; null means TryGrab does nothing.
        /// </summary>
        private VerticalTrigger enterdTrigger;

        #region Unity Action

        void Start()
        {
        }

        void OnEnable()
        {
            this.enterdTrigger = null;
        }

        void OnDisable()
        {
            this.enterdTrigger = null;
        }

        private void TryGrab()
        {
            if (this.enterdTrigger == null) return;

            // Either the up or the jump toggle must be held.
            if (NGameObject.NObject.Static.Instance.Field.Toggle.Up == false
            &&  NGameObject.NObject.Static.Instance.Field.Toggle.Jump == false) return;

            if (NGameObject.NObject.Static.Instance.Field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Move) == true) return;

            if (this.transform.parent.parent.tag.Equals("PC") == false) return;
            NGameObject.NObject.NField.PC agent = this.transform.parent.parent.GetComponent<NGameObject.NObject.NField.PC>();
            if (agent == null) return;

            if (agent.Agent.ActionNew.IsFly == true) return;
            if (agent.Agent.ActionNew.IsDead == true) return;

            NPhysics.NMatrix.Terrain nextTerrain = NPhysics.NMatrix.Static.Map.Get((ushort)this.enterdTrigger.id);
            if (nextTerrain == null)
            {
                UnityEngine.Debug.LogError("VerticalUpTrigger ChangeTerrain : Wrong Terrain Index : " + (ushort)this.enterdTrigger.id);
                return;
            }
            
            short yPosition = 0;
            UnityEngine.BoxCollider otherCollider = this.enterdTrigger.GetComponent<UnityEngine.BoxCollider>();
            // Clamps the grab height to the collider's bottom: a character at y 95 under a box
            // starting at 100 grabs at 100, and one at 130 grabs at 130.
            if (agent.Agent.ActionNew.Walker.Absolute.y < otherCollider.bounds.min.y)
            {
                yPosition = (short)otherCollider.bounds.min.y;
            }
            else
            {
                yPosition = (short)agent.Agent.ActionNew.Walker.Absolute.y;
            }
            short vOffset = NPhysics.NMatrix.Convert.ToCellY(yPosition);
            NPhysics.NMatrix.Cell nCell = nextTerrain.GetVertical(vOffset);
            if (nCell == null)
            {
                UnityEngine.Debug.LogError("VerticalUpTrigger : Wrong Cell Position " + "map : " + (ushort)this.enterdTrigger.id + " offset : " + yPosition);
                return;
            }

            agent.Agent.ActionNew.Walker.Terrain = nextTerrain;
            agent.Agent.ActionNew.Stock.Terrain = Terrain.Create(nextTerrain.Index, Logic.Static.Entity.ServerTick);
            NGameProcess.NField.NFunction.Agent.InitializeUserAction(agent.Agent, false, nextTerrain, yPosition, true, false);

            // The packet reads the walker's y after InitializeUserAction rather than yPosition.
            Logic.NPerform.NGame.NWorld.CN_Rope.Send((ushort) this.enterdTrigger.id, (int)agent.Agent.ActionNew.Walker.Absolute.y, agent.Agent.ActionNew.LastUpdateTick);

            // Cleared so OnTriggerStay does not grab again until the trigger is entered anew.
            this.enterdTrigger = null;
        }
        
        void OnTriggerEnter(UnityEngine.Collider other)
        {
            if (other.GetComponent<VerticalTrigger>() != null)
            {
                if (this.transform.parent.parent.tag.Equals("PC") == false) return;

                NGameObject.NObject.NField.PC agent = this.transform.parent.parent.GetComponent<NGameObject.NObject.NField.PC>();
                if (agent == null) return;
                
                if (object.ReferenceEquals(NGameObject.NObject.Static.Instance.Field.PC, agent.Agent))
                {
                    this.enterdTrigger = other.GetComponent<VerticalTrigger>();
                    TryGrab();
                }
            }
        }

        void OnTriggerStay(UnityEngine.Collider other)
        {
            // Fires for any collider; TryGrab returns early when no trigger is recorded.
            TryGrab();
        }

        void OnTriggerExit(UnityEngine.Collider other)
        {
            // Only leaving the recorded trigger clears it; exiting another collider keeps the grab
            // pending.
            if (this.enterdTrigger == other.GetComponent<VerticalTrigger>())
            {
                this.enterdTrigger = null;
            }
        }

        #endregion Unity Action
    }
}
