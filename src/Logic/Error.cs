/*
 * Collects error messages grouped under string keys and reports every one through the trace's Fail
 * call when Flush runs, leaving the collection empty.
 */
using Logic;
using Logic.NPerform.NLogic;
using Logic.NSystem;
using System.Collections.Generic;

namespace Logic
{
    public class Error
    {
        Dictionary<string, List<string>> errorTree = new Dictionary<string, List<string>>();

        public Error()
        {

        }

        public Dictionary<string, List<string>> ErrorTree
        {
            get
            {
                return errorTree;
            }
        }

        /// <summary>
        /// The first message for a key creates that key's list and later ones append to it, so
        /// duplicate messages are kept and each is reported.
        /// </summary>
        public void Add(string key, string value)
        {
            List<string> container;

            if (errorTree.TryGetValue(key, out container) == false)
            {
                container = new List<string>();

                errorTree.Add(key, container);
            }

            container.Add(value);
        }

        /// <summary>
        /// Each list is cleared inside the loop, which is allowed because only the list changes and
        /// not the dictionary being enumerated. The dictionary itself is emptied after the loop.
        /// </summary>
        public void Flush()
        {
            foreach (KeyValuePair<string, List<string>> item in errorTree)
            {
                foreach (string str in item.Value)
                {
                    NSystem.Static.Trace.Fail(string.Format("Error : {0} -> {1}", item.Key, str));
                }

                item.Value.Clear();
            }

            errorTree.Clear();
        }
    }
}
