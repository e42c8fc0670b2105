/*
 * Queues a pet-enter effect action on the pet with the given handle, behind whatever its action
 * WaitQueue already holds. An unknown handle is ignored without a warning.
 */
using Logic.NFeature;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NWorld
{
    class SN_PetEnterEffect : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.World.SN_PetEnterEffect; } }

        public void Execute(Reader reader)
        {
            bool verify;
            verify = reader.Read(out uint handle); Logic.NSystem.Static.Trace.Assert(verify, "World.SN_PetEnterEffect Deserialize Fail");

            IAgent pet;
            pet = NFeature.NAgent.Static.Container.Search(handle);
            if (pet == null)
                return;

            pet.Property.Action.WaitQueue.Enqueue(NFeature.NProperty.NAction.PetEnterEffect.Create());
            return;
        }
    }
}
