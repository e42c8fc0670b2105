/*
 * Hands out integer layer values to field actors by category. PC and NPC get fixed values, while
 * each other category draws from its own Queue, which reuses returned Data before minting a new
 * value from a counter bounded by that queue's default and max.
 */
namespace NGameObject.NObject.NField
{
    public class ActorLayer
    {
        public class Data
        {
            private int value;
            private Queue queue;

            public Data(int value, Queue queue)
            {
                this.value = value;
                this.queue = queue;
            }

            public int Value { get { return this.value; } }
            public Queue Queue { get { return this.queue; } }
        }

        public class Queue
        {
            private int defaultValue;
            private int currentValue;
            private int maxValue;

            private global::System.Collections.Generic.Queue<ActorLayer.Data> queue
                = new global::System.Collections.Generic.Queue<ActorLayer.Data>();

            /// <summary>
            /// Minted values fall in (defaultValue, maxValue]; for Queue(3, 50) calls give 4, 5,
            /// ... 50, and the next call sees 50 &gt;= 50, resets to 3 and returns 4 again.
            /// </summary>
            public Queue(int defaultValue, int maxValue = int.MaxValue)
            {
                this.defaultValue = defaultValue;
                this.currentValue = defaultValue;
                this.maxValue = maxValue;
            }

            /// <summary>
            /// Returned entries are reused in FIFO order first; a fresh Data is made only when
            /// nothing is waiting, and it carries this queue so it can be handed back.
            /// </summary>
            public ActorLayer.Data Dequeue()
            {
                if (0 == this.queue.Count)
                {
                    if (this.maxValue <= this.currentValue)
                        this.currentValue = this.defaultValue;

                    this.currentValue++;

                    return new ActorLayer.Data(this.currentValue, this);
                }

                return this.queue.Dequeue();
            }

            /// <summary>
            /// Accepts any Data without checking which queue minted it or whether it is already
            /// queued.
            /// </summary>
            public void Enqueue(ActorLayer.Data value)
            {
                this.queue.Enqueue(value);
            }
        }

        /// <summary>
        /// Minted ranges are servant -149..-100, totem -99..-50, stuff -49..0, user 4..50, pet
        /// 51..100 and monster 101..200; magic debris uses the same -49..0 range as stuff from its
        /// own counter, so the two can hand out equal values.
        /// </summary>
        private Queue servantQueue = new Queue(-150, -100);
        private Queue totemQueue = new Queue(-100, -50);
        private Queue stuffQueue = new Queue(-50, 0);
        /// <summary>
        /// PC and NPC layers are fixed Data with no queue, so 0 and 2 are not minted by any queue.
        /// </summary>
        private Data pc = new Data(0, null);
        private Data npc = new Data(2, null);

        private Queue userQueue = new Queue(3, 50);
        private Queue petQueue = new Queue(50, 100);
        private Queue monsterQueue = new Queue(100, 200);


        // 매직 데브리
        private Queue magicDebrisQueue = new Queue(-50, 0);

        // Get Method
        public Data GetPC()
        {
            return this.pc;
        }

        public Queue Stuff { get { return this.stuffQueue; } }
        public Queue User { get { return this.userQueue; } }
        public Queue Pet { get { return this.petQueue; } }
        public Queue Monster { get { return this.monsterQueue; } }
        public Queue Servant { get { return this.servantQueue; } }
        public Queue Totem { get { return this.totemQueue; } }
        public Queue MagicDebris { get { return this.magicDebrisQueue; } }

        /// <summary>
        /// A property despite its Get prefix, returning the shared NPC Data.
        /// </summary>
        public Data GetNPC { get { return this.npc; } }
    }
}
