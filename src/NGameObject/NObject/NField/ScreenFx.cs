/*
 * Stores the screen effect flyweight to play and exposes the ScreenFx control through a typed
 * cast.
 */
using UnityEngine;
using Flyweight = ClientLogic.Table.NFlyweight.NEffect.ScreenFx.Flyweight;
using NGameObject.NControl;

namespace NGameObject.NObject.NField
{
    namespace NControl
    {
        public class ScreenFx : AObjectControl
        {
            public Flyweight Flyweight;
            public NGameObject.NControl.ScreenFx Control
            {
                get { return this.GetControl() as NGameObject.NControl.ScreenFx; }
            }
        }
    }
}
