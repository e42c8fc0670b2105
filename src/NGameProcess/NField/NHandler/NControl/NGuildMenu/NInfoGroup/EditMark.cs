/*
 * Opens the guild edit popup for the guild leader and fills its mark list. OnUp stops if a popup
 * already exists, the user has no guild, or the user is not the leader; otherwise it starts a load
 * whose callback is LoadComplete. The popup is stored in field.GuildEditPopup as soon as the load
 * starts, so the null check also blocks a second load while one is still pending. LoadComplete
 * assigns the button handlers, shows the mark tab and, on first use only, builds the list and
 * SlotTree. CallbackScroll then fills list items from SlotTree by index.
 */
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NGuildEditPopup;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
  public class EditMark : IHandler
  {
    public void OnDown()
    {
    }

    public void OnLongDown()
    {
    }

    public void OnHover()
    {
    }

    public void OnUp()
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      // The popup counts as present from the moment Load returns, not only once loading has
      // finished, so repeated taps cannot open a second popup.
      if (field.GuildEditPopup != null)
        return;
      Logic.NFeature.Guild guild = Logic.Static.Entity.User.Property.Guilder.Guild;
      if (guild == null)
        return;
      bool flag = NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
      // Non-leaders get a system message and no popup; nothing is loaded.
      if (!flag)
      {
        NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Guild_NotLeader");
      }
      else
      {
        // LoadComplete checks its argument against this stored reference, so the assignment has to
        // hold the object Load returned.
        field.GuildEditPopup = Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.Load(new Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.LoadSuccess(this.LoadComplete));
      }
    }

    public void LoadComplete(NGameObject.NObject.NField.NControl.GuildEditPopup objectControl)
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      // The popup that finished loading must be the one stored on the field; every later line
      // reads it through the field.
      Swift.Infra.Trace.Assert((object) objectControl == (object) field.GuildEditPopup);
      field.GuildEditPopup.Control.Enable(true);
      // The mark tab's cancel uses the MarkEditGroup Close handler, while the description tab's
      // cancel uses the popup-level Close.
      field.GuildEditPopup.Control.MarkEditGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup.ChangeMark();
      field.GuildEditPopup.Control.MarkEditGroup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup.Close();
      field.GuildEditPopup.Control.DescEditGroup.OkButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup.ChangeDesc();
      field.GuildEditPopup.Control.DescEditGroup.CancelButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.Close();
      field.GuildEditPopup.Control.DescEditGroup.InputButton.Handler = new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NDescEditGroup.Input();
      NGameObject.NControl.GuildEditPopup control = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
      // The popup always opens on the mark tab, even if the description tab was the last one
      // shown.
      control.MarkEditGroup.gameObject.SetActive(true);
      control.DescEditGroup.gameObject.SetActive(false);
      // The mark cancel button is pushed only after its Close handler has been assigned above.
      StackBackButton.Push(field.GuildEditPopup.Control.MarkEditGroup.CancelButton);
      // List building runs once per MarkEditGroup. The flag is set before the empty-table check,
      // so an empty mark table still sets it and later opens do not try again.
      if (control.MarkEditGroup.Initialize)
        return;
      control.MarkEditGroup.Initialize = true;
      // The mark table is copied into a list so it can be counted and then walked in order.
      List<ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight> list = ClientLogic.Table.NFlyweight.NGuild.Mark.Static.Instance.BinaryContainer.ToList();
      int count = list.Count;
      if (count == 0)
        return;
      // One list slot is made per mark; for example, 12 marks give 12 slots with indexes 0 to 11.
      control.MarkEditGroup.MarkList.CreateList(count);
      control.MarkEditGroup.MarkList.Link((IHandler) new NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup.SelectMark());
      // CallbackScroll is registered for index changes and reads SlotTree, so SlotTree must be
      // filled for every index.
      control.MarkEditGroup.MarkList.SetCallback(new UIDraggablePanel2.ChangeIndexDelegate(this.CallbackScroll));
      int index = 0;
      foreach (ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight binaryFlyweight in list)
      {
        // SlotTree maps each list index to its mark; for example, the third mark is stored under
        // key 2.
        control.MarkEditGroup.SlotTree.Add(index, binaryFlyweight);
        NGameObject.NControl.NGuildEditPopup.MarkEditItem component = control.MarkEditGroup.MarkList.GetItem(index) as NGameObject.NControl.NGuildEditPopup.MarkEditItem;
        // Slots that GetItem does not return as a MarkEditItem are skipped here, but their mark is
        // already in SlotTree for CallbackScroll.
        if ((Object) null != (Object) component)
        {
          // The button's return key is the item component itself.
          component.SlotButton.SetReturnKey((object) component);
          component.MarkSprite.SetSprite(binaryFlyweight.IconName, false);
          component.GuildMark = binaryFlyweight;
        }
        ++index;
      }
    }

    /// <summary>
    /// Overload with the general resource-callback signature. It hands the object to
    /// field.LoadCompleteUI, then runs the typed LoadComplete on the stored popup, then applies
    /// fonts to its control.
    /// </summary>
    public void LoadComplete(Object obj, NGameObject.NResource.IContext context)
    {
      NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
      field.LoadCompleteUI(obj, context);
      this.LoadComplete(field.GuildEditPopup);
      Common.SetFont(field.GuildEditPopup.Control);
    }

    /// <summary>
    /// Fills a list item for a list index from SlotTree; an index with no entry leaves the item
    /// untouched.
    /// </summary>
    public void CallbackScroll(UIListItem item, int index)
    {
      NGameObject.NControl.GuildEditPopup control = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
      ClientLogic.Table.NFlyweight.NGuild.Mark.BinaryFlyweight val;
      control.MarkEditGroup.SlotTree.TryGetValue(index, out val);
      if (val == null)
        return;
      NGameObject.NControl.NGuildEditPopup.MarkEditItem component = item.GetComponent<NGameObject.NControl.NGuildEditPopup.MarkEditItem>();
      component.SlotButton.SetReturnKey((object) component);
      component.MarkSprite.SetSprite(val.IconName, false);
      component.GuildMark = val;
      // Only the item whose mark is the selected one is drawn as selected; when nothing is
      // selected, every item is drawn unselected.
      if (control.MarkEditGroup.SelectedMark == null)
      {
        component.SlotButton.SetState(false, true);
      }
      else
      {
        // Marks are compared by reference, so a different object with the same data counts as not
        // selected.
        if ((object) component.GuildMark != (object) control.MarkEditGroup.SelectedMark)
          component.SlotButton.SetState(false, true);
        else
          component.SlotButton.SetState(true, true);
      }
    }
  }
}
