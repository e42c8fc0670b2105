/*
 * Filters nicknames against a blacklist held in two letter tries: one for words blocked anywhere
 * inside a name, one for words blocked only when they stand alone between ignore letters or the
 * ends of the text. Entries are lowercased on insert. CheckBlackList and ReplaceBlackList scan the
 * text one character at a time, advancing the trie nodes reached so far from listNow into listNext
 * and restarting a match from rootNode at every position, while whole-word matches start only at
 * the text start or after an ignore letter. Both scans share the working lists and pairTree as
 * fields and clear them on entry, so one call must finish before the next begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Swift.Infra.NLanguage {
    public class NicknameVocabulary {
        /// <summary>
        /// Growable character buffer capped at maxSize letters; enumeration yields the letters in
        /// the order they were added.
        /// </summary>
        public class Expression : IEnumerable<char> {
            private List<char> list = new List<char>();
            private const int maxSize = 64;

            IEnumerator IEnumerable.GetEnumerator() {
                return list.GetEnumerator();
            }

            public bool AfterAlloc() {
                return true;
            }
            public bool BeforeFree() {
                return true;
            }
            public void DeleteAll() {

            }
            /// <summary>
            /// Once 64 letters are held it returns false and leaves the buffer unchanged.
            /// </summary>
            public bool AddLetter(char letter) {
                if(list.Count >= maxSize) {
                    return false;
                }
                list.Add(letter);
                return true;
            }
            public int Count { get { return list.Count; } }
            public IEnumerator<char> GetEnumerator() {
                return list.GetEnumerator();
            }
        }

        /// <summary>
        /// Trie node: Name is the path of letters from the root to this node and Depth its length;
        /// the root has depth 0, an empty name and no parent.
        /// </summary>
        private class RecurNode {
            private int depth;
            private char letter;
            private bool lastNode;
            private bool wholeWord;
            private RecurNode parent;
            private Dictionary<char, RecurNode> tree = new Dictionary<char, RecurNode>();
            private string name = string.Empty;

            public RecurNode() {

            }
            /// <summary>
            /// Returns the child for letter, creating it when absent. Refuses (false, null node)
            /// when the existing child already ends a word blocked anywhere, because any longer
            /// word through it would already be caught by that shorter one.
            /// </summary>
            public bool Insert(char letter, out RecurNode recurNode) {
                recurNode = null;
                if (tree.TryGetValue(letter, out recurNode) == true) {
                    if (recurNode.LastNode == true && recurNode.WholeWorldOnly == false) {
                        recurNode = null;
                        return false;
                    }
                    return true;
                }

                recurNode = new RecurNode();
                recurNode.parent = this;

                recurNode.letter = letter;
                recurNode.depth = depth + 1;
                recurNode.name = name + letter;

                tree.Add(letter, recurNode);
                return true;
            }
            public bool Find(char letter, out RecurNode node) {
                if (tree.TryGetValue(letter, out node) == false) {
                    return false;
                }
                return true;
            }

            /// <summary>
            /// Breadth-first clear of every descendant's child map, leaving this node a leaf; the
            /// queue holds nodes whose children are still to be queued.
            /// </summary>
            public void DeleteAll() {
                Queue<RecurNode> queue = new Queue<RecurNode>();
                foreach (KeyValuePair<char, RecurNode> pair in tree) {
                    RecurNode node = pair.Value;
                    queue.Enqueue(node);
                }
                tree.Clear();

                while (queue.Count > 0) {
                    RecurNode node = queue.Peek();
                    foreach (KeyValuePair<char, RecurNode> pair in node.tree) {
                        RecurNode next = pair.Value;
                        queue.Enqueue(next);
                    }
                    node.tree.Clear();
                    queue.Dequeue();
                }
            }


            /// <summary>
            /// Marks a word end: wholeWordOnly false means a match anywhere, true means a match
            /// only as a separate word.
            /// </summary>
            public void SetLastNode(bool wholeWordOnly) {
                lastNode = true;
                wholeWord = wholeWordOnly;
            }
            public bool LastNode { get { return lastNode; } }
            public bool WholeWorldOnly { get { return wholeWord; } }
            public char Letter { get { return letter; } }
            public RecurNode Parent { get { return parent; } }
            public int Depth { get { return depth; } }
            public string Name { get { return name; } }

        }

        public NicknameVocabulary() {

        }

        /// <summary>
        /// Root of words blocked anywhere in the text; only SetLastNode(false) is applied under it.
        /// </summary>
        private RecurNode rootNode = new RecurNode();
        /// <summary>
        /// Root of words blocked only as whole words; only SetLastNode(true) is applied under it,
        /// so Insert never refuses here.
        /// </summary>
        private RecurNode rootNodeWeak = new RecurNode();
        /// <summary>
        /// Letters that mark word boundaries for whole-word matching, each stored as both key and
        /// value.
        /// </summary>
        private Dictionary<char, char> ignoreTree = new Dictionary<char, char>();
        /// <summary>
        /// Source position to character during ReplaceBlackList; blocked runs are overwritten with
        /// '*' in place and the output is rebuilt from it.
        /// </summary>
        private Dictionary<int, char> pairTree = new Dictionary<int, char>();
        /// <summary>
        /// Nodes active at the current letter; listNext collects those reached by it, and the two
        /// swap roles after each letter.
        /// </summary>
        private List<RecurNode> listNow = new List<RecurNode>();
        private List<RecurNode> listNext = new List<RecurNode>();
        /// <summary>
        /// Whole-word ends reached at the latest letter; the next non-ignore letter clears it.
        /// </summary>
        private List<RecurNode> listFoundWeak = new List<RecurNode>();

        public void InsertIgnoreLetter(char letter) {
            // Dictionary.Add throws ArgumentException when the letter is already registered.
            ignoreTree.Add(letter, letter);
        }
        /// <summary>
        /// Returns false for an empty expression, or when a shorter word blocked anywhere already
        /// lies on its path, as when adding an existing substring entry again; re-adding a
        /// whole-word entry returns true.
        /// </summary>
        public bool InsertBlackList(string expression, bool wholeWordOnly) {
	        RecurNode parent;
            if (wholeWordOnly == true) {
                parent = rootNodeWeak;
            }
            else {
                parent = rootNode;
            }
	        RecurNode node = parent;
            if (expression.Length == 0) {
                return false;
            }
	        string lowerExpression = expression.ToLower();
	        // Walks lowerExpression, so blocked words are stored lowercased, as the replace pass
	        // looks them up lowercased.
	        foreach(char letter in lowerExpression) {
		        if(node.Insert(letter, out node) == false) {
			        return false;
                }
		        if(node.LastNode == true && node.WholeWorldOnly == false) {
			        return false;
                }
	        }
	        node.SetLastNode(wholeWordOnly);
	        // A word blocked anywhere makes its longer continuations redundant, so its subtree is
	        // cut: adding "ab" and then "a" leaves "a" as a leaf and drops "ab".
	        if(wholeWordOnly == false) {
                node.DeleteAll();
            }
	        return true;
        }

        /// <summary>
        /// Advances each node in now by letter. Plain children go to next, whole-word ends go to
        /// both found and next since a longer word may continue, and an end blocked anywhere clears
        /// all three lists and returns false to signal a hit. The letter is looked up as given,
        /// without lowercasing.
        /// </summary>
        private bool checkLetter(char letter, List<RecurNode> now, List<RecurNode> next, List<RecurNode> found) {
            foreach (RecurNode node in now) {
                RecurNode next_node;
                if (node.Find(letter, out next_node) == false) {
                    continue;
                }
                if (next_node.LastNode == false) {
                    next.Add(next_node);
                }
                else if (next_node.WholeWorldOnly == true) {
                    found.Add(next_node);
                    next.Add(next_node);
                }
                else {
                    now.Clear();
                    next.Clear();
                    found.Clear();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Same advance as checkLetter but with the letter lowercased first. On an end blocked
        /// anywhere it stars that match and returns false at once, leaving the rest of now
        /// unprocessed; the caller ignores the result and carries on with whatever next holds.
        /// </summary>
        private bool checkAndReplaceLetter(int count, char letter, List<RecurNode> now, List<RecurNode> next, List<RecurNode> found) {
            foreach (RecurNode node in now) {
                RecurNode next_node;
                string name = string.Format("{0}", letter);
                string lowerName = name.ToLower();
                if (node.Find(lowerName[0], out next_node) == false) {
                    continue;
                }
                if (next_node.LastNode == false) {
                    next.Add(next_node);
                }
                else {
                    if (next_node.WholeWorldOnly == true) {
                        found.Add(next_node);
                        next.Add(next_node);
                    }
                    else {
                        // Depth is the match length and count the position of the current letter;
                        // replacePair works out the start again by walking back from to.
                        int from = count - next_node.Depth;
                        int to = count;
                        replacePair(from, to, next_node);
                        found.Clear();
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Exchanges the references so the two lists alternate roles without allocating new ones.
        /// </summary>
        private void swapList(ref List<RecurNode> listA, ref List<RecurNode> listB) {
            var listTemp = listA;
            listA = listB;
            listB = listTemp;
        }
        /// <summary>
        /// Walks pairTree back from to, matching letters against the node's ancestors to find in
        /// lastFrom where the match starts, then stars each position from lastFrom to to except
        /// ignore letters. It returns without any change on meeting a non-matching '*' (an earlier
        /// replacement) or ignore letter. Example: source xbad with bad blocked, to = 3: d and a
        /// match, the walk stops at the depth-1 node with lastFrom 1, and positions 1 to 3 become
        /// '*', giving x***.
        /// </summary>
        private void replacePair(int from, int to, RecurNode node) {
            int lastFrom = to;
            RecurNode lastNode = node;
            for(int iter = to; iter >= 0; iter--) {
                char letter;
                if(pairTree.TryGetValue(iter, out letter) == false) {
                    continue;
                }
                // Stops once lastNode is a first letter, whose parent is a root; lastFrom already
                // points at that letter's position.
                if(lastNode.Parent.Parent == null) {
                    break;
                }
                if (char.ToLower(letter) == lastNode.Letter) {
                    lastFrom--;
                    lastNode = lastNode.Parent;
                }
                else {
                    if(letter == '*') {
                        return;
                    }
                    if(ignoreTree.ContainsKey(letter) == true) {
                        return;
                    }
                    // A letter that neither matches nor is '*' or an ignore letter still widens
                    // the range by one.
                    lastFrom--;
                }
            }

            // The break past to relies on pairTree enumerating in position order.
            List<int> pairKeySet = new List<int>();
            foreach(var pair in pairTree) {
                if(pair.Key < lastFrom) {
                    continue;
                }
                if(pair.Key > to) {
                    break;
                }
                if (ignoreTree.ContainsKey(pair.Value) == true) {
                    continue;
                }
                pairKeySet.Add(pair.Key);
            }
            // Keys were collected first because the dictionary cannot be changed while it is being
            // enumerated.
            foreach(int key in pairKeySet) {
                pairTree.Remove(key);
                pairTree.Add(key, '*');
            }
        }
        private void unlinkAllLists() {
            listNow.Clear();
            listNext.Clear();
            listFoundWeak.Clear();
        }
        /// <summary>
        /// Returns true when source holds no blocked word, false when it does or is empty. A
        /// whole-word match counts as a hit only when an ignore letter or the end of the text
        /// follows it.
        /// </summary>
        public bool CheckBlackList(string source) {
            unlinkAllLists();
            if(source.Length == 0) {
                return false;
            }
            int count = 0;
            bool initWeak = true;
            // rootNode is added again after every letter, so a match for a word blocked anywhere
            // can begin at any position.
            listNow.Add(rootNode);
            foreach (char letterOrigin in source) {
                if(ignoreTree.ContainsKey(letterOrigin) == true) {
                    if(listFoundWeak.Count > 0) {
                        unlinkAllLists();
                        return false;
                    }
                    initWeak = true;
                    count += 1;
                }
                listFoundWeak.Clear();
                // rootNodeWeak is added only at the start and on the first letter after an ignore
                // letter, so whole words cannot begin mid-word: with "ass" blocked as a whole word
                // and space ignored, "class" passes, while "ass hat" is caught when the space
                // follows.
                if (initWeak == true && ignoreTree.ContainsKey(letterOrigin) == false) {
                    initWeak = false;
                    listNow.Add(rootNodeWeak);
                }
                if (checkLetter(letterOrigin, listNow, listNext, listFoundWeak) == false) {
                    return false;
                }
                swapList(ref listNow, ref listNext);
                listNext.Clear();
                listNow.Add(rootNode);
                count += 1;
            }
            if(listFoundWeak.Count > 0) {
                unlinkAllLists();
                return false;
            }
            unlinkAllLists();
            return true;
        }

        /// <summary>
        /// Returns true with after set to source, each blocked run replaced letter for letter by
        /// '*'; only an empty source returns false, with after empty. Ignore letters never go
        /// through checkAndReplaceLetter and leave the active nodes as they are, so a match can
        /// continue across them.
        /// </summary>
        public bool ReplaceBlackList(string source, out string after) {
            after = string.Empty;
            unlinkAllLists();
            pairTree.Clear();
            if (source.Length == 0) {
                return false;
            }
            int count = 0;
            bool initWeak = true;
            listNow.Add(rootNode);
            foreach (char letterOrigin in source) {
                // Each character is recorded first so replacePair can star it, including the
                // current letter of a match that ends here.
                pairTree.Add(count, letterOrigin);
                if (ignoreTree.ContainsKey(letterOrigin) == true) {
                    RecurNode finalWeakNode = null;
                    foreach (RecurNode node in listFoundWeak) {
                        finalWeakNode = node;
                        break;
                    }
                    // A whole word ended on the previous letter and this ignore letter closes it;
                    // only the first recorded end is starred, up to position count - 1.
                    if(finalWeakNode != null) {
                        int from = count - finalWeakNode.Depth;
                        replacePair(from, count - 1, finalWeakNode);
                    }
                    initWeak = true;
                    count += 1;
                }
                else {
                    listFoundWeak.Clear();
                    if (initWeak == true) {
                        initWeak = false;
                        listNow.Add(rootNodeWeak);
                    }
                    bool checkLetter = checkAndReplaceLetter(count, letterOrigin, listNow, listNext, listFoundWeak);
                    swapList(ref listNow, ref listNext);
                    listNext.Clear();
                    listNow.Add(rootNode);
                    count += 1;
                }
            }
            RecurNode findWeakNode = null;
            foreach(RecurNode node in listFoundWeak) {
                findWeakNode = node;
                break;
            }
            // A whole word running to the end of the text is closed here, the same way an ignore
            // letter closes one.
            if (findWeakNode != null) {
                int from = count - findWeakNode.Depth;
                replacePair(from, count - 1, findWeakNode);
            }

            unlinkAllLists();
            // Rebuilds the output from pairTree in position order.
            foreach (var elem in pairTree) {
                after += elem.Value;
            }

            return true;
        }
    }
}
