using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UiRowsTests
    {
        // The road map's auto move (its popup's AutoMoveSet) asks the server for the way to Field02;
        // its answer opens the auto move notice from its Client.UI row (AutoMovePopup), and the
        // arrival closes it.
        [Fact]
        public void TheMapsAutoMoveOpensItsNoticeFromItsRowAndTheArrivalClosesIt()
        {
            Isolated.Run(typeof(UiRowsTests), nameof(AutoMoveNotice));
        }

        private static void AutoMoveNotice()
        {
            var shown = new List<string>();
            Application.logMessageReceived += (text, stack, type) => { lock (shown) shown.Add(text); };
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => Play.ServerSaid("Hero1 starts auto play"), "the auto play taken again");
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.Tap("MapButton");
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 2 == field.FieldMap.PointTree.Count, "the road map open");
                foreach (var point in field.FieldMap.PointTree)
                {
                    if ("Field02" == point.Key.Code)
                        Input.Tap(point.Value.PointObject.Button.gameObject);
                }
                Play.Wait(10);
                Play.Tap("AutoMoveButton");
                Play.Until(() => null != field.MapSetPopup && null != field.MapSetPopup.Control, "the move popup");
                Play.Tap("AutoMoveSet/MoveButton");
                Play.Until(() => Play.ServerSaid("CQ_NavigateWorldGroup: Hero1 is taken by 1 warp(s) from world 1 to world 2"), "the way asked");
                Play.Until(() => "Field02" == NGameObject.NObject.Static.Instance.Field?.World?.Flyweight?.Code, "the second world open");
                Play.Until(() => null == NGameObject.NObject.Static.Instance.Field.AutoMovePopup, "the notice closed at the arrival");
                lock (shown) Assert.DoesNotContain("AutoMovePopup is not exist Table UI flyweight.", shown);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
