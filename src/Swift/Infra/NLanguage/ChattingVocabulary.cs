/*
 * Filters chat text against a blacklist held in two letter tries. Words matched anywhere in the
 * text live under rootNode, and words matched only as whole words live under rootNodeWeak.
 * Characters registered with InsertIgnoreLetter act as separators: a whole-word hit counts only
 * when it starts at the text start or after a separator and is followed by a separator or the end.
 * CheckBlackList and ReplaceBlackList walk the text one character at a time. Live trie positions
 * are kept in listNow and listNext, and unconfirmed whole-word hits in listFoundWeak; these lists
 * are instance state reset at each call.
 */
using System;
using System.Collections.Generic;

namespace Swift.Infra.NLanguage
{
   public class ChattingVocabulary
    {
       /// <summary>
       /// Collects up to 64 characters; AddLetter refuses the 65th and returns false.
       /// </summary>
       public class Expression : IEnumerable<char>
        {
            const int maxSize = 64;
            List<char> list = new List<char>();

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return list.GetEnumerator();
            }

            public bool AfterAlloc()
            {
                return true;
            }

            public bool BeforeFree()
            {
                return true;
            } 

            public void DeleteAll()
            {
            }

            public bool AddLetter(char letter)
            {
                if (list.Count >= maxSize)
                {
                    return false;
                }

                list.Add(letter);
                return true;
            }

            public int Count
            {
                get
                {
                    return list.Count;
                }
            }

            public IEnumerator<char> GetEnumerator()
            {
                return list.GetEnumerator();
            }
        }


       /// <summary>
       /// One trie node. Depth counts the letters from the root, so a terminal node's Depth equals
       /// its word's length, and Name holds the letters along the path.
       /// </summary>
       class RecurNode
        {
            int depth;
            char letter;

            RecurNode parent;
            string name = string.Empty;
            Dictionary<char, RecurNode> tree = new Dictionary<char, RecurNode>();
            bool lastNode;
            bool wholeWord;

            public RecurNode()
            {
               
            }

            /// <summary>
            /// Returns false when the existing child already ends a substring word, because any
            /// longer word through it would be caught by the shorter one anyway. An existing child
            /// is otherwise reused, and a missing one is created one level deeper.
            /// </summary>
            public bool Insert(char letter, out RecurNode recurNode)
            {
                recurNode = null;
                bool complete = tree.TryGetValue(letter, out recurNode);

                if (complete)
                {
                    if (recurNode.LastNode && !recurNode.WholeWorldOnly)
                    {
                        recurNode = null;
                        return false;
                    }

                    return true;
                }


                recurNode = new RecurNode();
                recurNode.parent = this;
                recurNode.letter = letter;
                recurNode.depth = this.depth + 1;
                recurNode.name = this.name + letter;
                tree.Add(letter, recurNode);

                return true;
            }

            public bool Find(char letter, out RecurNode node)
            {
                bool complete = tree.TryGetValue(letter, out node);

                if (!complete)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Detaches the whole subtree level by level, queuing each node's children before
            /// clearing its map. InsertBlackList uses this to drop longer words below a new
            /// substring word, since that word already covers them.
            /// </summary>
            public void DeleteAll()
            {
                Queue<RecurNode> recurNodes = new Queue<RecurNode>();

                foreach (var pair in tree)
                {
                    var value = pair.Value;
                    recurNodes.Enqueue(value);
                }

                tree.Clear();

                while (recurNodes.Count > 0)
                {
                    var parent = recurNodes.Peek();

                    foreach (var pair in parent.tree)
                    {
                        var value = pair.Value;
                        recurNodes.Enqueue(value);
                    }

                    parent.tree.Clear();

                    recurNodes.Dequeue();
                }
            }

            /// <summary>
            /// Marks the node as a word end; wholeWordOnly selects the matching rule for it.
            /// </summary>
            public void SetLastNode(bool wholeWordOnly)
            {
                lastNode = true;
                wholeWord = wholeWordOnly;
            }

            public bool LastNode
            {
                get
                {
                    return lastNode;
                }
            }

            public bool WholeWorldOnly
            {
                get
                {
                    return wholeWord;
                }
            }

            public char Letter
            {
                get
                {
                    return letter;
                }
            }

            public RecurNode Parent
            {
                get
                {
                    return parent;
                }
            }

            public int Depth
            {
                get
                {
                    return depth;
                }
            }


            public string Name
            {
                get
                {
                    return name;
                }
            }
        }

        /// <summary>
        /// Roots of the substring trie and of the whole-word trie.
        /// </summary>
        RecurNode rootNode = new RecurNode();
        RecurNode rootNodeWeak = new RecurNode();
        /// <summary>
        /// Separator characters; only the keys are looked up.
        /// </summary>
        Dictionary<char, char> ignoreTree = new Dictionary<char, char>();

        /// <summary>
        /// ReplaceBlackList's copy of the text by position; masked positions are overwritten with
        /// '*'.
        /// </summary>
        Dictionary<int, char> pairTree = new Dictionary<int, char>();
        List<RecurNode> listNow = new List<RecurNode>();
        List<RecurNode> listNext = new List<RecurNode>();
        List<RecurNode> listFoundWeak = new List<RecurNode>();

        public ChattingVocabulary()
        {
            
        }

        /// <summary>
        /// Advances every live position in now by one letter into next. A non-terminal child stays
        /// live. A whole-word terminal is recorded in found and also kept live, because a longer
        /// word may continue from it. A substring terminal is a match, so all three lists are
        /// cleared and false is returned at once.
        /// </summary>
        bool checkLetter(char letter, List<RecurNode> now, List<RecurNode> next, List<RecurNode> found)
        {
            foreach (var node in now)
            {
                RecurNode recurNode;
                bool complete = node.Find(letter, out recurNode);

                if (!complete)
                {
                    continue;
                }

                if (!recurNode.LastNode)
                {
                    next.Add(recurNode);
                    continue;
                }
                else
                {
                    if (recurNode.WholeWorldOnly)
                    {
                        found.Add(recurNode);
                        next.Add(recurNode);
                        continue;
                    }

                    now.Clear();
                    next.Clear();
                    found.Clear();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same walk as checkLetter, with count being the text position of letter. A substring
        /// terminal masks its span through replacePair and returns false straight away, so any
        /// remaining positions in now do not advance on this letter. ReplaceBlackList goes on
        /// scanning either way.
        /// </summary>
        bool checkAndReplaceLetter(int count, char letter, List<RecurNode> now, List<RecurNode> next, List<RecurNode> found)
        {
            foreach (var node in now)
            {
                RecurNode recurNode;
                // The letter is lowercased before lookup, as InsertBlackList stores words
                // lowercased.
                string toLowerLetter = string.Format("{0}", letter);
                string result = toLowerLetter.ToLower();
                bool complete = node.Find(result[0], out recurNode);

                if (!complete)
                {
                    continue;
                }

                

                if (!recurNode.LastNode)
                {
                    next.Add(recurNode);
                    continue;
                }
                else
                {
                    if (recurNode.WholeWorldOnly)
                    {
                        found.Add(recurNode);
                        next.Add(recurNode);
                    }
                    else
                    {
                        int from = count - recurNode.Depth;
                        replacePair(from, count, recurNode);

                        found.Clear();
                        return false;
                    }     
                }
            }

            return true;
        }

        void swapList(ref List<RecurNode> listA, ref List<RecurNode> listB)
        {
            var tmp = listA;

            listA = listB;
            listB = tmp;
        }

        /// <summary>
        /// Walks pairTree backward from to, moving node up one level on each character that equals
        /// its letter after lowercasing, and stops once node is at depth 1; index then marks where
        /// masking starts. Example: "abc" at positions 4..6 with to 6 matches 'c' and 'b', index
        /// drops to 4 and the walk stops, so positions 4..6 become '*'. Any other character is
        /// stepped over and joins the span. Meeting '*' or a separator first returns without
        /// masking anything.
        /// </summary>
        void replacePair(int from, int to, RecurNode node)
        {
            int index = to;
            RecurNode tmp = node;

            for (int i = to; i >= 0; --i)
            {
                char c;
                bool complete = pairTree.TryGetValue(i, out c);

                if (!complete)
                {
                    continue; 
                }

                if (tmp.Parent.Parent == null)
                {
                    break;
                }

                if (char.ToLower(c) == tmp.Letter)
                {
                    --index;
                    tmp = tmp.Parent;
                }
                else
                {
                    if (c == '*')
                    {
                        return; 
                    }
                    
                    bool isIgnore = ignoreTree.ContainsKey(c);
                    if (isIgnore)
                    {
                        return;
                    }

                    --index;
                }
            }

            List<int> removeIndexList = new List<int>();

            // Positions from index through to, other than separators, are rewritten to '*' by
            // removing and re-adding their keys.
            foreach (var pair in pairTree)
            {
                if (pair.Key < index)
                {
                    continue;
                }

                if (pair.Key > to)
                {
                    break;
                }

                bool isIgnore = ignoreTree.ContainsKey(pair.Value);
                if (!isIgnore)
                {
                    removeIndexList.Add(pair.Key);
                }
            }

            foreach (var removeIndex in removeIndexList)
            {
                pairTree.Remove(removeIndex);
                pairTree.Add(removeIndex, '*');
            }
        }

        void unlinkAllLists()
        {
            listNow.Clear();
            listNext.Clear();
            listFoundWeak.Clear();
        }

        /// <summary>
        /// Adding the same separator twice throws, since Dictionary.Add rejects duplicate keys.
        /// </summary>
        public void InsertIgnoreLetter(char letter)
        {
            ignoreTree.Add(letter, letter);
        }

        /// <summary>
        /// Returns false for an empty word, or when a prefix of it already ends at a substring
        /// word. The stored letters are lowercased.
        /// </summary>
        public bool InsertBlackList(string expression, bool wholeWordOnly)
        {
            RecurNode v = null;
            if (wholeWordOnly)
            {
                v = rootNodeWeak;
            }
            else
            {
                v = rootNode;
            }

            RecurNode V1 = v;

            if (expression.Length == 0)
            {
                return false;
            }

            string copy = expression.ToLower();
            char letter;
            // In the substring trie, after "ab" has been stored, inserting "abc" fails at 'b', and
            // inserting "ab" again fails too. Inserting "ab" after "abc" instead reuses 'a' and
            // 'b', marks 'b' and drops 'c'. In the whole-word trie no node ever refuses, so
            // prefixes and duplicates are accepted.
            foreach (char i in copy)
            {
                letter = i;

                bool complete = V1.Insert(letter, out V1);

                if (!complete)
                {
                    return false;
                }

                if (V1.LastNode && !V1.WholeWorldOnly)
                {
                    return false;
                }
                else
                {
                    continue;
                }
            }

            V1.SetLastNode(wholeWordOnly);

            // Longer substring words below this node are now redundant, so its subtree is dropped.
            if (!wholeWordOnly)
            {
                V1.DeleteAll();
            }

            return true;
        }

        /// <summary>
        /// Returns true when source holds no blacklisted word and false at the first match. An
        /// empty source also returns false.
        /// </summary>
        public bool CheckBlackList(string source)
        {
            unlinkAllLists();

            if (source.Length == 0)
            {
                return false;
            }

            int index = 0;
            bool readyWeak = true;
            char letter;

            // rootNode is added again after every letter, so a substring word may begin at any
            // position.
            listNow.Add(rootNode);

            foreach (char i in source)
            {
                letter = i;

                bool isIgnore = ignoreTree.ContainsKey(letter);

                // A separator directly after a whole-word hit confirms that hit, so the text
                // fails.
                if (isIgnore)
                {
                    //check weekword
                    if(listFoundWeak.Count > 0)
                    {
                        unlinkAllLists();
                        return false;
                    }

                    readyWeak = true;
                    ++index;
                }

                
                // Whole-word hits not followed directly by a separator are dropped here.
                listFoundWeak.Clear();

                // The whole-word root joins only on the first letter after the start or a
                // separator, so whole words never begin in the middle of a word.
                if (readyWeak && !isIgnore)
                {
                    readyWeak = false;
                    listNow.Add(rootNodeWeak);
                }


                // Separators are fed to the tries as well, so a stored word containing one can
                // still match.
                bool complete = checkLetter(letter, listNow, listNext, listFoundWeak);

                if (!complete)
                {
                    return false;
                }

                swapList(ref listNow, ref listNext);
                listNext.Clear();
                listNow.Add(rootNode);

                ++index;
            }

            // A whole-word hit on the last letter is confirmed by the end of the text.
            if (listFoundWeak.Count > 0)
            {
                unlinkAllLists();
                return false;
            }

            unlinkAllLists();
            return true;
        }

        //after '*는 치환'
        public bool ReplaceBlackList(string source, out string after)
        {
            // Returns true for any non-empty source, with after holding the text and each matched
            // span masked. An empty source returns false with after left empty. Unlike
            // CheckBlackList, separators are recorded here but not fed to the tries, so live
            // positions carry across them unchanged.
            after = string.Empty;
            unlinkAllLists();
            pairTree.Clear();

            if (source.Length == 0)
            {
                return false;
            }

            int index = 0;
            bool ready = true;
            char letter;

            listNow.Add(rootNode);

            //Loop1
            foreach (char i in source)
            {
                letter = i;

                pairTree.Add(index, letter);

                bool isIgnore = ignoreTree.ContainsKey(letter);
                // A separator confirms the first pending whole-word match, so that word is masked
                // up to the index before it.
                if (isIgnore)
                {
                    RecurNode matchRecurNode = null;
                    foreach (var node in listFoundWeak)
                    {
                        matchRecurNode = node;
                        break;
                    }

                    if (matchRecurNode != null)
                    {
                        int from = index - matchRecurNode.Depth;
                        replacePair(from, index - 1, matchRecurNode);
                    }

                    ready = true;
                    ++index;
                }
                else
                {
                    listFoundWeak.Clear();
                    // As in CheckBlackList, whole-word matching starts only at the text start or
                    // after a separator.
                    if (ready)
                    {
                        ready = false;
                        listNow.Add(rootNodeWeak);
                    }

                    bool complete = checkAndReplaceLetter(index, letter, listNow, listNext, listFoundWeak);

                    swapList(ref listNow, ref listNext);
                    listNext.Clear();
                    listNow.Add(rootNode);

                    ++index;
                }
            }

            //Loop1' for weekword on last index

            RecurNode matchRecurNodeLoop2 = null;
            foreach (var node in listFoundWeak)
            {
                matchRecurNodeLoop2 = node;
                break;
            }

            if (matchRecurNodeLoop2 != null)
            {
                // A whole-word hit ending on the final letter is masked as if a separator
                // followed. For a 3-letter text that is wholly one such word, index is 3, to is 2,
                // and positions 0..2 are masked.
                int from = index - matchRecurNodeLoop2.Depth;
                replacePair(from, index - 1, matchRecurNodeLoop2);
            }

            unlinkAllLists();

            // Rebuilds the text from pairTree, one character per position, with masked positions
            // now '*'.
            foreach (var pair in pairTree)
            {
                after += pair.Value;
            }

            
            return true;
        }
    }
}
