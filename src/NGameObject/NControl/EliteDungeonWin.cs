using System;
using NRecord = ClientDataTable.NRecord;
using ClientDataTable.Table.Monster;
using ClientDataTable.Table.NShader;
using NRecordValue = ClientDataTable.NRecord.NValue;
using ClientDataTable.Table.Element;
using ClientDataTable.Table.Enum;
using ClientLogic.NFlyweight;
using ClientLogic.Table.NFlyweight.Shader;
using NBase.NObject.NFlyweight;
using NBase.NProperty;
using NBase.NTable.NValue;
using Swift.NAction;
using NClient;
using UIBase.NComponent;
using Logic.Static.Entity;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;
using NUI = Logic.NFeature.NUI;

using ClientLogic.Table.NFlyweight.Monster;
using Logic.NFeature.NProperty.User;
using NGameProcess.NField.NFunction.NArena;
using Logic.NFeature.NProperty.User.NMonster;
using NMath = Swift.Math;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Win banner; it registers no back button.
    /// </summary>
    public class EliteDungeonWin : IControl
    {
        public CUIPackedSprite Win;

        override public void SetBackButton()
        {
        }
    }
}
