/*
 * Doubly linked list whose nodes are taken from and returned to SimplePool<Node>, with head, tail
 * and Count updated on each add and remove. Values are stored untyped in Node.obj and cast to T
 * only when read through Value.
 */
namespace NBase.NObject
{
    public class SimpleLInkedList<T>
    {
        public class Node
        {
            /// <summary>
            /// Holds any object; reading Value casts it, so a stored object that is not a T fails
            /// there.
            /// </summary>
            public object obj;

            public T Value
            {
                get { return (T)obj; }
            }

            public Node Prev;
            public Node Next;
        }

        private Node head;
        private Node tail;

        public int Count
        {
            get;
            private set;
        }

        public SimpleLInkedList()
        {
        }

        public Node First
        {
            get { return head; }
        }

        public Node Last
        {
            get { return tail; }
        }

        public void AddFirst(object obj)
        {
            // A pooled node may be reused, so obj and Next are overwritten here; Prev needs no
            // reset because fresh nodes start null and Remove and Clear null it.
            Node node = SimplePool<Node>.Capture();
            node.obj = obj;
            node.Next = head;

            if ( head != null )
            {
                head.Prev = node;
            }

            head = node;

            // The first node added to an empty list becomes both head and tail.
            if ( tail == null )
            {
                tail = node;
            }

            Count += 1;
        }

        public void AddLast(object obj)
        {
            Node node = SimplePool<Node>.Capture();
            node.obj = obj;
            node.Prev = tail;

            if ( tail != null )
            {
                tail.Next = node;
            }

            tail = node;

            if ( head == null )
            {
                head = node;
            }

            Count += 1;
        }

        /// <summary>
        /// There is no membership check: Count is decremented and head and tail compared whatever
        /// list the node came from, so it must belong to this one.
        /// </summary>
        public void Remove(Node nodeToDelete)
        {
            if ( nodeToDelete == null )
            {
                return;
            }

            Node prev = nodeToDelete.Prev;
            Node next = nodeToDelete.Next;

            if ( prev != null )
            {
                prev.Next = next;
            }

            if ( next != null )
            {
                next.Prev = prev;
            }

            if ( (object)nodeToDelete == (object)head )
            {
                head = next;
            }

            if ( (object)nodeToDelete == (object)tail )
            {
                tail = prev;
            }

            // Links and value are cleared before the node returns to the pool so a reused node
            // carries nothing old.
            nodeToDelete.obj = null;
            nodeToDelete.Prev = null;
            nodeToDelete.Next = null;

            SimplePool<Node>.Release(nodeToDelete);

            Count -= 1;
        }

        public void Clear()
        {
            Node next;
            // Each stored value is handed to SimplePool<T>.Release and each node is unlinked as
            // the walk goes.
            for ( Node node = head; node != null; node = next )
            {
                next = node.Next;
                SimplePool<T>.Release(node.Value);
                node.obj = null;
                node.Prev = null;
                node.Next = null;
            }
            
            head = null;
            tail = null;

            Count = 0;
        }
    }
}
