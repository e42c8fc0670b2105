/*
 * Builds and removes a read-only panel listing character slot abilities from the static table.
 * Open loads the panel once, and LoadComplete fills it by laying out the entries in pairs: the
 * even-numbered entry fills the left halves of a block of rows, and the odd-numbered entry fills
 * the right halves of the same rows. Each block ends in a separator row. Close unloads the panel
 * and clears the field so Open can load it again.
 */
using NUIBase = UIBase.NObject.NList;

namespace NGameProcess.NField.NFunction
{
	public static class BlessingInfo
	{
        static private void LoadComplete(NGameObject.NObject.NField.NControl.BlessingInfo objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.BlessingInfo);
            
            NGameObject.NControl.BlessingInfo ui = field.BlessingInfo.Control;
            ui.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NBlessingInfo.Close();

            ui.Enable(true);

            UnityEngine.Vector2 size = new UnityEngine.Vector2(600, 24);
            // count is the entry's position in the table, and its parity picks the left or the
            // right column.
            int count = 0;
            System.Collections.Generic.List<NGameObject.NControl.NBlessingInfo.ListItem> infoList 
                = new System.Collections.Generic.List<NGameObject.NControl.NBlessingInfo.ListItem>();
            foreach( Logic.NTable.NFlyweight.NStatic.CharacterSlotAbility.Flyweight BlessingInfo 
                in Logic.NTable.NFlyweight.NStatic.CharacterSlotAbility.Static.Instance.Container ) {
                // infolistindex walks infoList from the title row downward and restarts at 0 for
                // every entry, so the right column lines up with the left one.
                int infolistindex = 0;

                //새로운 리스트를 만든다.
                NGameObject.NControl.NBlessingInfo.ListItem.Set infoSet;
                if (count % 2 == 0)
                {
                    // Clearing on even entries keeps infoList only for the current pair; an odd
                    // entry whose partner had fewer levels adds rows of its own before the separator.
                    infoList.Clear();

                    UIBase.NObject.NList.UIListItem item = ui.List.Add(new UIBase.NComponent.NList.ListItem(), false);
                    NGameObject.NControl.NBlessingInfo.ListItem Element = item as NGameObject.NControl.NBlessingInfo.ListItem;

                    Element.Initialize();
                    infoList.Add(Element);
                    infoSet = Element.LeftSet;
                }
                else
                {
                    // For an odd entry, the title goes into the right half of the title row made
                    // by the previous even entry.
                    NGameObject.NControl.NBlessingInfo.ListItem Element = infoList[infolistindex];
                    infoSet = Element.RightSet;
                }

                var title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(BlessingInfo.TitleLanguage.Value);
                infoSet.SetTitle(title.Msg.Value);

                ++infolistindex;
                //블레싱 정보를 추가한다.
                foreach (Logic.NTable.NFlyweight.NStatic.CharacterSlotAbility.CharacterElement character in BlessingInfo.Character)
                {
                    //Option
                    System.Collections.Generic.Dictionary<string, string> optionTexts =
                        NGameProcess.NStatic.NFunction.Blessing.GetOptionTextTree(character.Blessing.Flyweight.Option);
                    // Keys and values are joined with no space between them, and pairs are
                    // separated by a comma, so pairs (k1,v1) and (k2,v2) become "k1v1, k2v2".
                    string optionText = string.Empty;
                    foreach (var optionInfo in optionTexts)
                    {
                        if (false == string.IsNullOrEmpty(optionText))
                        {
                            optionText += ", ";
                        }

                        optionText += optionInfo.Key + optionInfo.Value;
                    }
                    
                    //새로운 리스트를 만든다.
                    if( 0 == count % 2 ) {
                        UIBase.NObject.NList.UIListItem item = ui.List.Add(new UIBase.NComponent.NList.ListItem(), false);
                        NGameObject.NControl.NBlessingInfo.ListItem Element = item as NGameObject.NControl.NBlessingInfo.ListItem;

					    Element.Initialize();
                        infoList.Add(Element);
                        infoSet = Element.LeftSet;
                    }
                    else if (infolistindex >= infoList.Count - 1)
                    {
                        // After an even entry with n levels, infoList holds the title row, n level
                        // rows and the separator, so Count is n+2. Indexes 1 to n reuse rows, and
                        // at index n+1 a new row is inserted before the separator. For example,
                        // with 2 levels on the left and 3 on the right, indexes 1 and 2 reuse
                        // rows, and index 3 gets a new row, which pushes the separator to index 4.
                        UIBase.NObject.NList.UIListItem item = ui.List.Add(new UIBase.NComponent.NList.ListItem(), false);
                        NGameObject.NControl.NBlessingInfo.ListItem Element = item as NGameObject.NControl.NBlessingInfo.ListItem;

                        Element.Initialize();
                        infoList.Insert(infolistindex, Element);
                        ui.List.ChangeToLast(ui.List.Count - 2);
                        infoSet = Element.RightSet;
                    }
                    else
                    {
                        NGameObject.NControl.NBlessingInfo.ListItem Element = infoList[infolistindex];
                        infoSet = Element.RightSet;
                    }

                    string level = "Lv " + character.RequiredLevel.Value;
                    string cost = optionText;
                    // The flag is true for odd indexes, so it alternates from row to row.
                    bool equalTextFlag = (infolistindex % 2 == 0) ? false : true;
                    infoSet.SetOption(level, cost, equalTextFlag);

                    ++infolistindex;
                }

                //구분자 리스트 생성
                if (0 == count % 2)
                {
                    // Only the even entry adds the separator, at a fixed 600 by 24 size; the odd
                    // entry writes into rows above it.
                    UIBase.NObject.NList.UIListItem item = ui.List.Add(new UIBase.NComponent.NList.ListItem(size), false);
                    NGameObject.NControl.NBlessingInfo.ListItem Element = item as NGameObject.NControl.NBlessingInfo.ListItem;

                    Element.Initialize();
                    infoList.Add(Element);
                }

                ++count;
            }

            // Sorting runs once after every entry has added or inserted its rows.
            ui.List.Sort();
        }

        static public void Open()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BlessingInfo != null)
            {
                return;
            }

            // The null check above means repeated calls while the panel is open load nothing.
            field.BlessingInfo =
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BlessingInfo>
                    .Load(LoadComplete);
        }

        static public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.BlessingInfo == null)
            {
                return;
            }

            // Clearing the field after unloading lets the next Open load a fresh panel.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BlessingInfo>.Unload(field.BlessingInfo);
            field.BlessingInfo = null;
        }
	}
}
