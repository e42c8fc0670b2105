/*
 * Walks sprites in last-in, first-out order over a stack: Add pushes, and MoveNext pops into
 * Current and returns false once the stack is empty.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace ClientLogic.Sprite
{
    public class STIterator
    {
        private EzSpriteBase _current = null;
        private Stack<EzSpriteBase> _stackTraversalNode = new Stack<EzSpriteBase>();

        public EzSpriteBase Current { get { return _current; } }

        public void Add(EzSpriteBase item)
        {
            _stackTraversalNode.Push(item);
        }

        public void RemoveAll()
        {
            _stackTraversalNode.Clear();
            _current = null;
        }

        /// <summary>
        /// An empty stack leaves Current holding the last popped item; only RemoveAll sets it back
        /// to null.
        /// </summary>
        public bool MoveNext()
        {
            if (0 == _stackTraversalNode.Count)
                return false;

            _current = _stackTraversalNode.Pop();
            return true;
        }
    }
}
