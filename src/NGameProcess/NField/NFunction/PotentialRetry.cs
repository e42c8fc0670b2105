/*
 * Drives the client side of re-rolling an equipment item's potential with a cube. The player picks
 * a cube in CubeSelecctPopup.SelectSlot, which records the cube's name, item, table index and
 * shortage on field.PotentialRevaluation. ConfirmPopup.Open then checks those values and loads
 * either a fail popup or the confirm popup, whose Confirm sends the retry request. After a result,
 * the choose, not-choose and complete popups send the keep-or-replace choice and redraw the grade
 * and option rows. All state sits on the shared Field object, and each popup handle is stored on
 * load and reset to null on unload, which the open guards test.
 */
namespace NGameProcess.NField.NFunction
{
    using LItem = Logic.NFeature.Item;
    using LSort = Logic.NFeature.NProperty.Bag.Sort;
    using LGrade = Logic.NTable.NFlyweight.NPotential.PotentialGrade;

    using NField = NGameObject.NObject.Field;
    using NObject = NGameObject.NObject;
    using System.Collections.Generic;
    using NControl = NGameObject.NControl;
    using NOption = Logic.NTable.NFlyweight.NItem.Option;

    public class PotentialRetry
    {
        public class ConfirmPopup
        {
            public static void Open()
            {
                // The double-open guard reads only the confirm popup handle, which Cancel clears;
                // fail popups are loaded without such a check.
                NField field = NObject.Static.Instance.Field;
                // 이중으로 뜨는지 체크
                if (field.PotentialRevaluationPopup != null)
                {
                    return;
                }
                // These values come from SelectSlot; after CubeSelecctPopup.Close the index is 0,
                // which the next check turns into the no-cube fail popup.
                string RetryCubeName = field.PotentialRevaluation.CubeName;
                int RetryCubeItemIndex = field.PotentialRevaluation.CubeItemIndex;
                LItem iRetryCubeItem = field.PotentialRevaluation.CubeItem;

                // 예외처리 : 아이템지정 안됬을때
                if (RetryCubeItemIndex <= 0)
                {
                    field.PotentialRevaluationFailPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationFailPopup>.Load(LoadCompleteFailPopup);
                    // LoadCompleteFailPopup copies FailMessage into the popup's text, so the
                    // message is stored on the returned popup object right after Load.
                    field.PotentialRevaluationFailPopup.FailMessage = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + "큐브가 선택되지 않았습니다.\n" + "확인 후 다시 시도해 주세요.";
                    return;
                }

                bool usablePotentialCube = false;

                LItem iEquipItem = field.PotentialRevaluation.Item;
                // A cube is usable only if its table index appears in the cube list that the
                // item's cost table gives for the item's current potential grade; for example, an
                // item at grade 2 is checked against InfoTree[2].Cube.
                ushort grade = iEquipItem.Equip.GetPotentialGrade();
                var protoType = iEquipItem.Base.Flyweight;
                var couldItemBase = protoType.Equip.Potential.CostRef;

                var iInfo = couldItemBase.InfoTree[grade];

                foreach (var iCube in iInfo.Cube)
                {
                    if (RetryCubeItemIndex == iCube.CodeRef.Index)
                    {
                        usablePotentialCube = true;
                        break;
                    }
                }

                if (!usablePotentialCube)
                {
                    field.PotentialRevaluationFailPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationFailPopup>.Load(LoadCompleteFailPopup);
                    field.PotentialRevaluationFailPopup.FailMessage = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + "사용 할 수 없는 등급의 큐브가 선택되었습니다.";
                    return;
                }

                // Negative values are shortages. lackCube is stack count minus needed count from
                // SelectSlot, so 3 held against 5 needed gives -2, reported as 2. lackMetho is
                // checked first, so when both are short only the Metho message is shown.
                int lackCube = field.PotentialRevaluation.lackCube;
                long lackMetho = field.PotentialRevaluation.lackMetho;

                if (lackCube < 0 || lackMetho < 0)
                {
                    string failMessage = string.Empty;
                    if (lackMetho < 0)
                    {
                        failMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialRetry_Fail_Lack_Metho");
                        failMessage = string.Format(failMessage, lackMetho * -1);
                    }
                    else if (lackCube < 0)
                    {
                        failMessage = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialRetry_Fail_Lack_Cube");
                        failMessage = string.Format(failMessage, RetryCubeName, lackCube * -1);
                    }

                    field.PotentialRevaluationFailPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationFailPopup>.Load(LoadCompleteFailPopup);
                    field.PotentialRevaluationFailPopup.FailMessage = failMessage;
                    return;
                }

                // This is reached only when every check passes; storing the handle makes the guard
                // at the top refuse a second confirm popup until Cancel clears it.
                field.PotentialRevaluationPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationPopup>.Load(LoadCompleteConfirmPopup);
            }

            /// <summary>
            /// Load callback for the confirm popup: it wires the buttons, fills the description
            /// with the chosen cube name, then makes sure CubeItem is set so that Confirm has an
            /// item to send.
            /// </summary>
            static private void LoadCompleteConfirmPopup(NObject.NField.NControl.PotentialRevaluationPopup objectControl)
            {
                NField field = NObject.Static.Instance.Field;
                // The control passed to the callback must be the popup handle that Open stored.
                Swift.Infra.Trace.Assert(objectControl == field.PotentialRevaluationPopup);

                // 버튼 설정
                field.PotentialRevaluationPopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationPopup.Confirm();
                field.PotentialRevaluationPopup.Control.Btn_Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationPopup.Cancel();

                field.PotentialRevaluationPopup.Control.Enable(true);

                // 주문서를 선택했으니 진엦성 팝업 문구 설정
                string reAskDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialRetry_Confirm_Desc_Cube");
                reAskDesc = string.Format(reAskDesc, field.PotentialRevaluation.CubeName);
                field.PotentialRevaluationPopup.Control.Desc.SetText(reAskDesc);

                // When SelectSlot already stored the cube item nothing more is needed; otherwise
                // the item is looked up in the bag by CubeItemIndex.
                if(field.PotentialRevaluation.CubeItem != null)
                    return;

                int cubeItemIndex = field.PotentialRevaluation.CubeItemIndex;

                LItem findItem = null;

                // 아이템 인덱스로 아이템을 찾아냅니다.
                foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, LSort> iteminfo in Logic.Static.Entity.User.Bag.SortTree)
                {
                    Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemBase = iteminfo.Key;

                    // Bag groups whose item base has no cube data are skipped, so only cube items
                    // can match.
                    if (itemBase.Cube.Null == true)
                        continue;

                    // The inner loop does not stop at a match, so when several bag items share the
                    // index, the last one visited is used.
                    foreach (LItem item in iteminfo.Value)
                    {
                        if (item.Base.Flyweight.Index != cubeItemIndex)
                            continue;
                        findItem = item;
                    }
                }

                // 예외처리
                if (findItem == null)
                    return;

                // Reached only with a match; when nothing matched, CubeItem stays null and Confirm
                // returns without sending.
                field.PotentialRevaluation.CubeItem = findItem;
            }

            static private void LoadCompleteFailPopup(NObject.NField.NControl.PotentialRevaluationFailPopup objectControl)
            {
                NField field = NObject.Static.Instance.Field;
                Swift.Infra.Trace.Assert(objectControl == field.PotentialRevaluationFailPopup);

                // Enables the fail popup, shows the message stored on it and wires its confirm
                // button.
                field.PotentialRevaluationFailPopup.Control.Enable(true);

                field.PotentialRevaluationFailPopup.Control.Message.SetText(field.PotentialRevaluationFailPopup.FailMessage);

                field.PotentialRevaluationFailPopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NRevaluationFailPopup.Confirm();
            }

            /// <summary>
            /// Unloads the whole revaluation window, not just the confirm popup, and clears the
            /// shared handle that the other classes here read.
            /// </summary>
            static public void Close()
            {
                NField field = NObject.Static.Instance.Field;

                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluation>.Unload(field.PotentialRevaluation);

                field.PotentialRevaluation = null;
            }

            static public void Confirm()
            {
                NField field = NObject.Static.Instance.Field;

                LItem ThisItem = field.PotentialRevaluation.Item;
                LItem retryItem = field.PotentialRevaluation.CubeItem;
                // Without a cube item nothing is sent. After sending, CubeItem is cleared, so a
                // repeated Confirm is ignored until a cube is picked again or the confirm popup's
                // load callback finds one by index.
                if(retryItem == null) return;

                // 패킷을 보낸뒤
                Logic.NPerform.NGame.NItem.QA_ValuationRetry.Send(ThisItem.Base.ItemNo, retryItem.Base.ItemNo);

                // 변수 초기화
                field.PotentialRevaluation.CubeItem = null;
            }

            static public void Cancel()
            {
                NField field = NObject.Static.Instance.Field;

                // Nulling the handle lets ConfirmPopup.Open show the popup again.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationPopup>.Unload(field.PotentialRevaluationPopup);
                field.PotentialRevaluationPopup = null;
            }
        }

        public class CubeSelecctPopup
        {
            static public void Open()
            {
                NField field = NObject.Static.Instance.Field;
                var objectControl = field.PotentialRevaluation.Control;

                NControl.NTransactionSet.PotentialRevaluation potentialRevaluation = objectControl.Valuation;

                // Resets the summary area to its no-cube state: prompt shown, cube name and needed
                // count hidden, default icon.
                potentialRevaluation.CubeSelectDesc.Enable();
                potentialRevaluation.CubeName.Disable();
                potentialRevaluation.NeedCube.Disable();
                potentialRevaluation.CubeIcon.SetDefault();

                potentialRevaluation.CubeSelectPopup.gameObject.SetActive(true);

                // 스크립트 초기화 하면서 데이터 입력.
                potentialRevaluation.CubeSelectPopup.Initialize(field.PotentialRevaluation.Item);

                // 초기화
                field.PotentialRevaluation.CubeItem = null;

                // CubeItem was cleared just before, so a cube must be picked again; the popup's
                // close button is pushed onto the back-button stack.
                NControl.StackBackButton.Push(field.PotentialRevaluation.Control.Valuation.CubeSelectPopup.CloseButton);
            }

            static public void Close()
            {
                NField field = NObject.Static.Instance.Field;

                // 선택 취소 기본 화면으로 변경
                field.PotentialRevaluation.Control.Valuation.CubeIcon.SetDefault();

                // 아이템 초기화
                field.PotentialRevaluation.CubeItem = null;
                // Clearing the index as well as the item makes ConfirmPopup.Open report that no
                // cube was chosen.
                field.PotentialRevaluation.CubeItemIndex = 0;

                field.PotentialRevaluation.Control.Valuation.CubeSelectPopup.gameObject.SetActive(false);
            }

            static public void SelectSlot(int slotNum)
            {
                NField field = NObject.Static.Instance.Field;
                var objectControl = field.PotentialRevaluation.Control;

                NControl.NTransactionSet.PotentialRevaluation potentialRevaluation = objectControl.Valuation;
                NControl.NPotentialValudationRetry.CubeSelectPopup CubeChoisePopup = objectControl.Valuation.CubeSelectPopup;

                // slotNum indexes listSlot directly, so it must lie within that list.
                NControl.NPotentialValudationRetry.CubeSelectPopup.Slot iSlot = CubeChoisePopup.listSlot[slotNum];

                // 사용 할 수 없는 큐브는 클릭할 수 없다
                if (iSlot.Shadow.activeSelf == true)
                {
                    // An active Shadow marks a cube that cannot be used; the stored selection and
                    // the summary area stay unchanged.
                    NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Select_Unusable_Cube");
                    return;
                }


                // 선택 하기전에 적용 공통
                potentialRevaluation.CubeName.Enable();


                // 주문서 슬롯정보 가져오기
                int needCount = iSlot.NeedCount;
                int stackCount = iSlot.StackCount;

                // 주문서 이름
                var itemFlyweight = iSlot.cubeItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                // The shown name comes from the language table, through the client-side item
                // flyweight paired with the cube item's base.
                string cubeName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language);
                potentialRevaluation.CubeName.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + cubeName);

                // 그림
                Logic.NTable.NFlyweight.NPotential.Cube.BinaryFlyweight cube = iSlot.cubeItem.Base.Flyweight.Cube.Code;
                string CubeIconName = cube.IconName;
                potentialRevaluation.CubeIcon.SetSprite(CubeIconName);

                // 필요 주문서 수
                potentialRevaluation.NeedCubeCount = needCount;
                potentialRevaluation.NeedCube.Enable();
                string needCountText = needCount.ToString();
                // The shortage is stored for ConfirmPopup.Open: 3 held against 5 needed gives -2
                // and a red count, while 5 against 5 gives 0 and a gray count.
                int lackCube = stackCount - needCount;
                field.PotentialRevaluation.lackCube = lackCube;
                if (lackCube < 0)
                {
                    needCountText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Red + needCount;
                }
                else
                {
                    needCountText = NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + needCount;
                }
                potentialRevaluation.NeedCube.SetText(needCountText);

                // 주문서 선택 문구
                potentialRevaluation.CubeSelectDesc.Disable();

                // 주문서 이름 저장
                field.PotentialRevaluation.CubeName = cubeName;
                // These three values are what ConfirmPopup.Open and its load callback read later.
                field.PotentialRevaluation.CubeItem = iSlot.cubeItem;
                field.PotentialRevaluation.CubeItemIndex = iSlot.cubeItem.Base.Flyweight.Index;

                // Hiding the popup ends the choice, and the summary area now shows the picked
                // cube.
                CubeChoisePopup.gameObject.SetActive(false);
            }
        }

        public class NotChoosePopup
        {
            static public void Open()
            {
                NField field = NObject.Static.Instance.Field;

                // Refuses a second copy while one is loaded.
                if(field.PotentialRevaluationNotChoosePopup != null) return;

                field.PotentialRevaluationNotChoosePopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationNotChoosePopup>.Load(LoadComplete);
            }

            static private void LoadComplete(NObject.NField.NControl.PotentialRevaluationNotChoosePopup objectControl)
            {
                NField field = NObject.Static.Instance.Field;
                Swift.Infra.Trace.Assert(objectControl == field.PotentialRevaluationNotChoosePopup);

                field.PotentialRevaluationNotChoosePopup.Control.Enable(true);

                field.PotentialRevaluationNotChoosePopup.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NNotChoose.Confirm();

                field.PotentialRevaluationNotChoosePopup.Control.Btn_Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetPotentialRevaluation.NNotChoose.Cancel();
            }

            static public void Confirm()
            {
                NField field = NObject.Static.Instance.Field;

                // Keeps the old potential. The item comes from the choose popup, which must still
                // be loaded. Its temporary options are dropped, and the choice is sent with both
                // flags false.
                LItem iEquip = field.PotentialRevaluationChoosePopup.valuedItem;
                iEquip.Equip.ClearTempPotentialOption();

                Logic.NPerform.NGame.NItem.QA_ChooseRevaluation.Send( iEquip.Base.ItemNo, false, false );

                // Both popups are unloaded and their handles nulled; the main window's prompt is
                // updated only if that window is still open.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.Unload(field.PotentialRevaluationChoosePopup);
                field.PotentialRevaluationChoosePopup = null;

                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationNotChoosePopup>.Unload(field.PotentialRevaluationNotChoosePopup);
                field.PotentialRevaluationNotChoosePopup = null;

                if (field.PotentialRevaluation == null || field.PotentialRevaluation.Control == null) return;

                NControl.NTransactionSet.PotentialRevaluation potentialRevaluation = field.PotentialRevaluation.Control.Valuation;

                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialRetry_One_More_Time");
                potentialRevaluation.CubeUseDesc.SetText(message);
            }

            static public void Cancel()
            {
                NField field = NObject.Static.Instance.Field;

                // Closes only this popup, leaving the choose popup open for another choice.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationNotChoosePopup>.Unload(field.PotentialRevaluationNotChoosePopup);
                field.PotentialRevaluationNotChoosePopup = null;
            }
        }

        public class RetryChoosePopup
        {
            static public void Open()
            {
            }

            static public void SelectOld()
            {
                NField field = NObject.Static.Instance.Field;

                // SelectOld and SelectNew keep isNew and the two check marks in step, so one mark
                // is shown and isNew tells Confirm which branch to take.
                field.PotentialRevaluationChoosePopup.Control.isNew = false;
                field.PotentialRevaluationChoosePopup.Control.CheckOld.SetActive(true);
                field.PotentialRevaluationChoosePopup.Control.CheckNew.SetActive(false);
            }

            static public void SelectNew()
            {
                NField field = NObject.Static.Instance.Field;

                field.PotentialRevaluationChoosePopup.Control.isNew = true;
                field.PotentialRevaluationChoosePopup.Control.CheckOld.SetActive(false);
                field.PotentialRevaluationChoosePopup.Control.CheckNew.SetActive(true);
            }

            static public void Confirm()
            {
                NField field = NObject.Static.Instance.Field;

                // With isNew false this keeps the old potential just as NotChoosePopup.Confirm
                // does, except that no not-choose popup is closed.
                if (field.PotentialRevaluationChoosePopup.Control.isNew == false)
                {
                    LItem iEquip = field.PotentialRevaluationChoosePopup.valuedItem;
                    iEquip.Equip.ClearTempPotentialOption();

                    Logic.NPerform.NGame.NItem.QA_ChooseRevaluation.Send( iEquip.Base.ItemNo, false, false );

                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.Unload(field.PotentialRevaluationChoosePopup);
                    field.PotentialRevaluationChoosePopup = null;

                    if (field.PotentialRevaluation == null || field.PotentialRevaluation.Control == null) return;

                    NControl.NTransactionSet.PotentialRevaluation potentialRevaluation = field.PotentialRevaluation.Control.Valuation;

                    string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialRetry_One_More_Time");
                    potentialRevaluation.CubeUseDesc.SetText(message);
                }
                else
                {
                    LItem iEquip = field.PotentialRevaluationChoosePopup.valuedItem;

                    bool isCubeBackup = false;

                    // The third request flag is true whenever the bag reports a non-zero
                    // RestoredItemNo.
                    if(Logic.Static.Entity.User.Bag.RestoredItemNo != 0)
                        isCubeBackup = true;

                    // The temporary options are not cleared on this path, since the option rows
                    // below are drawn from them.
                    Logic.NPerform.NGame.NItem.QA_ChooseRevaluation.Send(iEquip.Base.ItemNo, true, isCubeBackup);

                    // 순수하게 값만 입력하고 씀
                    LItem valueItem = field.PotentialRevaluationChoosePopup.valuedItem;
                    // The item and the new grade are read before the popup is unloaded and its
                    // handle nulled, because they are reachable only through that popup.
                    LGrade.BinaryFlyweight newGradeFlyweight = field.PotentialRevaluationChoosePopup.newGradeFlyweight;

                    NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationChoosePopup>.Unload(field.PotentialRevaluationChoosePopup);
                    field.PotentialRevaluationChoosePopup = null;

                    if (field.PotentialRevaluation == null || field.PotentialRevaluation.Control == null) return;

                    NControl.NTransactionSet.PotentialRevaluation potentialRevaluation = field.PotentialRevaluation.Control.Valuation;

                    string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialRetry_One_More_Time");
                    potentialRevaluation.CubeUseDesc.SetText(message);

                    // The grade is looked up by the new grade's index. Rare, Epic and Unique each
                    // get their own title colour, and any other type leaves the title text as it
                    // was.
                    LGrade.BinaryFlyweight iGrade = LGrade.Static.Instance.IndexContainer[newGradeFlyweight.Index];

                    // 등급 아이콘
                    potentialRevaluation.Grade.SetSprite(iGrade.IconName);

                    // 잠재 등급
                    // 변수 바꾸기 귀찮음
                    string potentialTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");

                    if (iGrade.type == LGrade.Type.Rare)
                    {
                        potentialRevaluation.PotentialTitle.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Rare + potentialTitle);
                    }
                    else if (iGrade.type == LGrade.Type.Epic)
                    {
                        potentialRevaluation.PotentialTitle.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Epic + potentialTitle);

                    }
                    else if (iGrade.type == LGrade.Type.Unique)
                    {
                        potentialRevaluation.PotentialTitle.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Unique + potentialTitle);
                    }

                    // 옵션리스트들 액티브 끄기(사용 한것만 키는 용도)
                    foreach (var item in potentialRevaluation.listOption)
                    {
                        // All rows are hidden first, so rows left from an earlier result with more
                        // options do not stay visible.
                        item.gameObject.SetActive(false);
                    }

                    // 옵션이 출력 할 만큼 처리
                    int iNumber = 0;
                    // Rows are filled in tree order from the temporary options. iNumber indexes
                    // listOption, so the tree must not hold more entries than there are rows.
                    foreach (KeyValuePair<short, int> option in valueItem.Equip.TempPotentialOptionTree)
                    {
                        // 옵션 종류
                        short optionKey = option.Key;
                        // 옵션값
                        int value = option.Value;

                        // Each option key maps to an option table entry whose code string both
                        // finds its label and names the enum value passed to the format strategy.
                        var eOption = NOption.Static.Instance.Container.SearchIndex(optionKey);
                        string eOptionName = eOption.Code.Value;

                        // 이름
                        var optionName = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(eOptionName);

                        // 마지막 숫자표시 형식
                        var eFormat = optionName.UINumberFormat.Value;
                        // The number format is used through IStrategy; the as cast yields null if
                        // it is some other type.
                        var eFormatClass = eFormat as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                        string formatName = string.Empty;

                        // 레퍼런스를 채울 변수 : 숫자 포멧으로 적용될
                        if (eOption.SortType == NOption.Type.Integer)
                        {
                            // Enum.Parse throws if the code string is not a member of the enum
                            // that matches the sort type; a sort type outside these three leaves
                            // the value text empty.
                            Logic.NTable.NSubFlyweight.Option.Type.EInteger Etype = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), eOptionName);
                            formatName = eFormatClass.GetConvertValue(Etype, value);
                        }
                        else if (eOption.SortType == NOption.Type.Percent)
                        {
                            Logic.NTable.NSubFlyweight.Option.Type.EPercent Etype = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), eOptionName);
                            formatName = eFormatClass.GetConvertValue(Etype, value);

                        }
                        else if (eOption.SortType == NOption.Type.Permill)
                        {
                            Logic.NTable.NSubFlyweight.Option.Type.EPermill Etype = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), eOptionName);
                            formatName = eFormatClass.GetConvertValue(Etype, value);
                        }

                        // 필요한 개수 배치
                        potentialRevaluation.listOption[iNumber].gameObject.SetActive(true);
                        potentialRevaluation.listOption[iNumber].Type.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + optionName.Label.Value);
                        potentialRevaluation.listOption[iNumber].Value.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + formatName);

                        ++iNumber;
                    }

                    // The bag list is redrawn once, after the display update.
                    NGameProcess.NField.NFunction.NTransactionSet.Bag.RefreshShownList();
                }
            }
        }

        public class RetryCompletePopup
        {
            static public void Confirm()
            {
                NField field = NObject.Static.Instance.Field;

                NControl.NTransactionSet.PotentialRevaluation potentialRevaluation = field.PotentialRevaluation.Control.Valuation;

                LItem valueItem = field.PotentialRevaluationCompletePopup.valuedItem;

                // Shows the item's committed state, with the grade from GetPotentialGrade and the
                // rows from PotentialOptionTree, instead of the temporary options used by
                // RetryChoosePopup.Confirm.
                ushort iGradeNum = valueItem.Equip.GetPotentialGrade();

                LGrade.BinaryFlyweight iGrade = LGrade.Static.Instance.IndexContainer[iGradeNum];

                // 등급 아이콘
                potentialRevaluation.Grade.SetSprite(iGrade.IconName);

                // 잠재 등급
                // 변수 바꾸기 귀찮음
                string potentialTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Potential_Common_PotentialTitle");

                if(iGrade.type == LGrade.Type.Rare)
                {
                    potentialRevaluation.PotentialTitle.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Rare + potentialTitle);
                }
                else if(iGrade.type == LGrade.Type.Epic)
                {
                    potentialRevaluation.PotentialTitle.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Epic + potentialTitle);

                }
                else if (iGrade.type == LGrade.Type.Unique)
                {
                    potentialRevaluation.PotentialTitle.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Unique + potentialTitle);
                }

                // The prompt is reset for another attempt, as in the other result paths.
                string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("PotentialRetry_One_More_Time");
                potentialRevaluation.CubeUseDesc.SetText(message);

                // 옵션리스트들 액티브 끄기(사용 한것만 키는 용도)
                foreach (var item in potentialRevaluation.listOption)
                {
                    item.gameObject.SetActive(false);
                }

                // 옵션이 출력 할 만큼 처리
                int iNumber = 0;
                // Same row filling as RetryChoosePopup.Confirm, with the same limit of one entry
                // per listOption row.
                foreach (KeyValuePair<short, int> option in valueItem.Equip.PotentialOptionTree)
                {
                    // 옵션 종류
                    short optionKey = option.Key;
                    // 옵션값
                    int value = option.Value;

                    var eOption = NOption.Static.Instance.Container.SearchIndex(optionKey);
                    string eOptionName = eOption.Code.Value;

                    // 이름
                    var optionName = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(eOptionName);

                    // 마지막 숫자표시 형식
                    var eFormat = optionName.UINumberFormat.Value;
                    var eFormatClass = eFormat as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;

                    string formatName = string.Empty;

                    // 레퍼런스를 채울 변수 : 숫자 포멧으로 적용될
                    if (eOption.SortType == NOption.Type.Integer)
                    {

                        Logic.NTable.NSubFlyweight.Option.Type.EInteger Etype = (Logic.NTable.NSubFlyweight.Option.Type.EInteger)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), eOptionName);
                        formatName = eFormatClass.GetConvertValue(Etype, value);
                    }
                    else if (eOption.SortType == NOption.Type.Percent)
                    {
                        Logic.NTable.NSubFlyweight.Option.Type.EPercent Etype = (Logic.NTable.NSubFlyweight.Option.Type.EPercent)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPercent), eOptionName);
                        formatName = eFormatClass.GetConvertValue(Etype, value);

                    }
                    else if (eOption.SortType == NOption.Type.Permill)
                    {
                        Logic.NTable.NSubFlyweight.Option.Type.EPermill Etype = (Logic.NTable.NSubFlyweight.Option.Type.EPermill)System.Enum.Parse(typeof(Logic.NTable.NSubFlyweight.Option.Type.EPermill), eOptionName);
                        formatName = eFormatClass.GetConvertValue(Etype, value);
                    }

                    // 필요한 개수 배치
                    potentialRevaluation.listOption[iNumber].gameObject.SetActive(true);
                    potentialRevaluation.listOption[iNumber].Type.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + optionName.Label.Value);
                    potentialRevaluation.listOption[iNumber].Value.SetText(NGameObject.NObject.NField.NControl.NCommon.TextColor.Gray + formatName);

                    ++iNumber;
                }

                // Unloading the popup and nulling its handle come last, after the display is
                // updated from its item.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationCompletePopup>.Unload(field.PotentialRevaluationCompletePopup);
                field.PotentialRevaluationCompletePopup = null;
            }
        }

        public class RetryFailPopup
        {
            static public void Confirm()
            {
                NField field = NObject.Static.Instance.Field;

                // Closes the fail popup that ConfirmPopup.Open loaded and nulls its handle.
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialRevaluationFailPopup>.Unload(field.PotentialRevaluationFailPopup);
                field.PotentialRevaluationFailPopup = null;
            }
        }
    }
}
