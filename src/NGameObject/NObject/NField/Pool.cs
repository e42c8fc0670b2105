/*
 * Creates five empty Unity GameObjects for agents, equipment, world, effects and buffs. Each is
 * named by its category and parented under a given entity, and each serves as a root that pooled
 * objects can be grouped under.
 */
namespace NGameObject.NObject.NField
{
    public class Pool
    {
        /// <summary>
        /// Every root is parented to the transform of `parentGameObject.GameObject`, so that object
        /// must already exist. The five roots exist as soon as construction ends.
        /// </summary>
        public Pool(NBase.NObject.GameEntity parentGameObject)
        {
            RootAgent = new UnityEngine.GameObject();
            RootAgent.name = "Pool_Agent";
            RootAgent.transform.parent = parentGameObject.GameObject.transform;

            RootEquipment = new UnityEngine.GameObject();
            RootEquipment.name = "Pool_Equipment";
            RootEquipment.transform.parent = parentGameObject.GameObject.transform;

            RootWorld = new UnityEngine.GameObject();
            RootWorld.name = "Pool_World";
            RootWorld.transform.parent = parentGameObject.GameObject.transform;

            RootEffect = new UnityEngine.GameObject();
            RootEffect.name = "Pool_Effect";
            RootEffect.transform.parent = parentGameObject.GameObject.transform;

            RootBuff = new UnityEngine.GameObject();
            RootBuff.name = "Pool_Buff";
            RootBuff.transform.parent = parentGameObject.GameObject.transform;
        }

        /// <summary>
        /// These have public setters, so a root can be replaced after construction.
        /// </summary>
        public UnityEngine.GameObject RootAgent { get; set; }
        public UnityEngine.GameObject RootEquipment { get; set; }
        public UnityEngine.GameObject RootWorld { get; set; }
        public UnityEngine.GameObject RootEffect { get; set; }
        public UnityEngine.GameObject RootBuff { get; set; }
    }
}
