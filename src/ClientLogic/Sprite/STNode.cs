/*
 * Describes one sprite in a tree: the sprite object, its group, layer, offset, flyweight and child
 * nodes. It adds helpers that read and switch rendering on the sprite's mesh.
 */
using System.Collections.Generic;

using UnityEngine;

using Swift.Infra.NFlyweight;

namespace ClientLogic.Sprite
{
    public class STNode
    {
        //=================================================
        // Constructor
        //=================================================
        public STNode()
        {
            // Group is left unset and stays null until assigned; the child list starts empty and
            // Enable starts true.
            SpriteObject                = null;
            IsCombine                   = false;
            Enable                      = true;
            Name                        = string.Empty;
            Offset                      = new Vector2();
            Flyweight                   = null;
            Layer                       = 0;
            ListChildNode               = new List<STNode>();
        }


        //=================================================
        // Public Collection
        //=================================================
        public EzAutoSpriteBase         SpriteObject            { get; set; }
        public STGroup                  Group                   { get; set; }
        public bool                     IsCombine               { get; set; }
        public bool                     Enable                  { get; set; }
        public uint                     Layer                   { get; set; }
        public Vector2                  Offset                  { get; set; }
        public string                   Name                    { get; set; }
        public AFlyweight               Flyweight               { get; set; }
        public List<STNode>             ListChildNode           { get; set; }

        //=================================================
        // Public Method
        //=================================================
        public bool EnableSprite { get { EzSpriteMesh mesh = (null == SpriteObject) ? null : SpriteObject.spriteMesh as EzSpriteMesh; return null != mesh && mesh.Enable; } }
        /// <summary>
        /// Acts only when SpriteObject exists and its spriteMesh is an EzSpriteMesh, and otherwise
        /// returns silently; EnableSprite reads the same flag and reports false in those cases.
        /// </summary>
        public void SetRendering(bool isRendering)
        {
            if (null == SpriteObject || !(SpriteObject.spriteMesh is EzSpriteMesh))
                return;

            // The as-cast cannot yield null here, because the type test above has already passed.
            EzSpriteMesh mesh   = SpriteObject.spriteMesh as EzSpriteMesh;
            mesh.Enable         = isRendering;
        }
    }
}
