/*
 * Groups sprite nodes under a named container object and nests child groups, so groups form a tree
 * that STNode can point back into through its Group property.
 */
using System.Collections.Generic;

using UnityEngine;

namespace ClientLogic.Sprite
{
    public class STGroup
    {
        //=================================================
        // Constructor
        //=================================================
        public STGroup()
        {
            // Starts with no container and with empty lists, so nodes and child groups can be
            // added without null checks; every property stays settable, including to null.
            Container       = null;
            Name            = string.Empty;
            listNode        = new List<STNode>();
            listChild       = new List<STGroup>();
        }

        //=================================================
        // Public Collection
        //=================================================
        public string           Name                    { get; set; }
        public GameObject       Container               { get; set; }
        public List<STNode>     listNode                { get; set; }
        public List<STGroup>    listChild               { get; set; }
    }
}
