/*
 * Scene reference to the packed sprite for the elite dungeon start overlay; this control pushes no
 * back button.
 */
using System;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using UnityEngine;

namespace NGameObject.NControl
{
    public class EliteDungeonStart : IControl
    {
        public CUIPackedSprite Start;

        override public void SetBackButton()
        {
        }
    }
}
