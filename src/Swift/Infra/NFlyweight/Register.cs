/*
 * Maps type keys to strategies in two steps. Regist(string) declares a key, and Regist(IStrategy)
 * later fills that key's single strategy slot, which Search reads back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Swift.Infra.NFlyweight
{
   public class Register
    {
        class Node
        {
            public IStrategy Strategy;
        }

        Dictionary<string, Node> tree = new Dictionary<string, Node>();

        public Register()
        {
          
        }

        public void Regist(string type)
        {
            tree.Add(type, new Node());
        }

        /// <summary>
        /// The key must already be declared, or the dictionary indexer throws. A second strategy
        /// for the same key fails the assertion.
        /// </summary>
        public void Regist(IStrategy strategy)
        {
            Node node = tree[strategy.Type];
            Trace.Assert(null == node.Strategy);

            node.Strategy = strategy;
        }

        /// <summary>
        /// Returns null both for an undeclared key and for one whose strategy is not set yet.
        /// </summary>
        public IStrategy Search(string type)
        {
            Node node;
            bool success = tree.TryGetValue(type, out node);
            if (!success)
            {
                return null;
            }

            return node.Strategy;
        }
    }
}
