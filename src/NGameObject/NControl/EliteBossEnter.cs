/*
 * Scene references for the elite boss entry overlay, a screen effect and a frame texture; it
 * pushes no back button.
 */
using System;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using UnityEngine;

namespace NGameObject.NControl
{
    public class EliteBossEnter : IControl
    {
        public CUIScreenEffect FrameEffect;
        public CUITexture FrameTexture;

        override public void SetBackButton()
        {
        }
    }
}
