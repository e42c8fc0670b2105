/*
 * Remembers one captured shot effect (its tick, effect index and marker handle). It answers
 * whether a later effect with the same index and handle arrives once the server tick has reached
 * the captured tick. Release zeroes all three fields.
 */
namespace NGameObject.NObject.NField {

    public class RemoveShotEffect {
        ulong tick;
        int effectIndex;
        uint markerHandle;

        public RemoveShotEffect() {
            
        }

        public void Capture(ulong tick, int effectIndex, uint markerHandle) {
            this.tick = tick;
            this.effectIndex = effectIndex;
            this.markerHandle = markerHandle;
		}

		public void Release() {
            this.tick = 0;
            this.effectIndex = 0;
            this.markerHandle = 0;
        }

        /// <summary>
        /// Returns true only if ServerTick is at or past the captured tick and both identifiers
        /// match. For example, a capture at tick 100 checked at server tick 99 returns false.
        /// </summary>
        public bool IsCancel(ushort effectIndex, uint markerHandle) {
            if (this.tick > Logic.Static.Entity.ServerTick ||
                this.effectIndex != effectIndex ||
                this.markerHandle != markerHandle
            ) {
                return false;
            }
            return true;
        }

    }
}
