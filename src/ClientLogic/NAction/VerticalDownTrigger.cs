/*
 * Moves the local player's character onto the terrain named by a VerticalTrigger that this
 * collider touches. The component sits two levels below the character root. On entering a
 * VerticalTrigger it checks that the root is tagged PC and is the field's own PC. It skips the
 * move when the character is already on the trigger's bottom terrain, movement is locked, or the
 * character is flying or dead. Otherwise it finds the target terrain and a vertical cell at the
 * character's height, switches the walker and stored terrain, reinitialises the action and sends
 * the rope packet.
 */
using Logic.NFeature.NProperty.NAction;

namespace ClientLogic.NAction
{
    public class VerticalDownTrigger : UnityEngine.MonoBehaviour
    {
        VerticalUpTrigger _verticalUpTrigger;

        #region Unity Action
        
        void Start()
        {
            // Looks up the sibling child named VerticalUp under the same parent and caches its
            // VerticalUpTrigger.
            UnityEngine.Transform parent = this.transform.parent.FindChild("VerticalUp");
            _verticalUpTrigger = parent.GetComponent<VerticalUpTrigger>();
        }
        
        void OnEnable()
        {
        }
        
        void OnDisable()
        {
        }

        void OnTriggerEnter(UnityEngine.Collider other)
        {
            if (other.GetComponent<VerticalTrigger>() != null)
            {
                if (this.transform.parent.parent.tag.Equals("PC") == false) return;

                NGameObject.NObject.NField.PC agent = this.transform.parent.parent.GetComponent<NGameObject.NObject.NField.PC>();
                if (agent == null) return;

                // Only the locally controlled PC reacts; other characters passing through are
                // ignored.
                if (object.ReferenceEquals(NGameObject.NObject.Static.Instance.Field.PC, agent.Agent))
                {
                    // Terrain Move
                    {
                        // The character is already on the trigger's bottom terrain, so there is
                        // nothing to move down to.
                        if (NGameObject.NObject.Static.Instance.Field.PC.ActionNew.Walker.Terrain.Index == other.GetComponent<VerticalTrigger>().bottomTerrainIndex) return;

                        if (NGameObject.NObject.Static.Instance.Field.Control.IsLock(NGameObject.NObject.NField.Control.ControlType.Move) == true)
                            return;

                        if (agent.Agent.ActionNew.IsFly == true) return;
                        if (agent.Agent.ActionNew.IsDead == true) return;


                        NPhysics.NMatrix.Terrain targetTerrain = NPhysics.NMatrix.Static.Map.Get((ushort)other.GetComponent<VerticalTrigger>().id);
                        if (targetTerrain == null)
                        {
                            UnityEngine.Debug.LogError("VerticalDownTrigger ChangeTerrain : Wrong Terrain Index : " + (ushort)other.GetComponent<VerticalTrigger>().id);
                            return;
                        }

                        //based on trigger
                        short yOffset = NPhysics.NMatrix.Convert.ToCellY(agent.Agent.ActionNew.Walker.Absolute.y);
                        //based on Character Height
                        NPhysics.NMatrix.Cell stepCell = targetTerrain.GetVertical(yOffset);
                        // GetVertical takes the cell row from ToCellY, while InitializeUserAction
                        // and the packet below get the raw y as an int.
                        if (stepCell == null)
                        {
                            UnityEngine.Debug.LogError("VerticalDownTrigger : Wrong Cell Position " + "map : " + (ushort)other.GetComponent<VerticalTrigger>().id + " offset : " + (short)agent.Agent.ActionNew.Walker.Absolute.y);
                            return;
                        }

                        // The walker terrain changes first and the stored terrain is stamped with
                        // the current server tick; the packet carries the tick as it stands after
                        // reinitialisation.
                        agent.Agent.ActionNew.Walker.Terrain = targetTerrain;
                        agent.Agent.ActionNew.Stock.Terrain = Terrain.Create(targetTerrain.Index, Logic.Static.Entity.ServerTick);
                        int offset = (int)agent.Agent.ActionNew.Walker.Absolute.y;
                        NGameProcess.NField.NFunction.Agent.InitializeUserAction(agent.Agent, false, targetTerrain, offset, true, false);
                        Logic.NPerform.NGame.NWorld.CN_Rope.Send((ushort)other.GetComponent<VerticalTrigger>().id, offset, agent.Agent.ActionNew.LastUpdateTick);
                    }
                }
            }


        }

        void OnTriggerExit(UnityEngine.Collider other)
        {
        }

        #endregion Unity Action
        
    }
}
