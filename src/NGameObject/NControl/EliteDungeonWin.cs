/*
 * Scene reference to the packed sprite for the elite dungeon win overlay; this control pushes no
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
    public class EliteDungeonWin : IControl
    {
        public CUIPackedSprite Win;

        override public void SetBackButton()
        {
        }
    }
}
