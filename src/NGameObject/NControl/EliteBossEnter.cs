using System;
using NRecord = ClientDataTable.NRecord;
using ClientDataTable.Table.Monster;
using ClientDataTable.Table.NShader;
using ClientDataTable.Table.NValue;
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
    /// Boss entry screen holding a screen effect and frame texture; it registers no back button, so
    /// back does nothing here.
    /// </summary>
    public class EliteBossEnter : IControl
    {
        public CUIScreenEffect FrameEffect;
        public CUITexture FrameTexture;

        override public void SetBackButton()
        {
        }
    }
}
