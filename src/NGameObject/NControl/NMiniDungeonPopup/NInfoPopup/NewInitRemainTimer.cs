/*
 * Logic object that carries an initial remaining time in minutes. The value is fixed at
 * construction, since the setter is private.
 */
using NBase;
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewInitRemainTimer : ALogicObject
    {
        public NewInitRemainTimer(int initRemainMin)
        {
            InitRemainMin = initRemainMin;
        }
        public int InitRemainMin { get; private set; }
    }
}
