using Swift.Infra;
using NGameObject.NControl;
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject.NField.NControl;

using NGameObject.NControl.NSelectChannel;

using Channel = Logic.NFeature.GameServer.Channel;

using UnityEngine;
using UIBase.NObject.NList;

using System;
using System.Collections.Generic;

namespace NGameProcess.NField.NFunction
{
  /// <summary>
  /// Static entry points for the channel selection screen, which fills a list slot per channel in a
  /// server group.
  /// </summary>
  public static class SelectChannel
  {
    public static void Open(Logic.NFeature.GameServer.Group group)
    {
      Field fieldObject = Static.Instance.Field;
      // Only one channel screen is opened at a time; a second Open while one exists does nothing.
      if(null != fieldObject.SelectChannel)
      {
        return;
      }
      
      fieldObject.SelectChannel
        = Loader<NGameObject.NObject.NField.NControl.SelectChannel>.Load(
            new Loader<NGameObject.NObject.NField.NControl.SelectChannel>.
              LoadSuccess(LoadComplete));
      
      fieldObject.SelectChannel.Group = group;
    }
    
    private static void LoadComplete(
      NGameObject.NObject.NField.NControl.SelectChannel objectControl)
    {
      Field fieldObject = Static.Instance.Field;
      
      // The loaded control must be the one stored by Open.
      Trace.Assert(objectControl == fieldObject.SelectChannel);
      
      fieldObject.SelectChannel.Control.Enable(true);
      
      // Close 버튼
      fieldObject.SelectChannel.Control.CloseButton.Handler
        = new NGameProcess.NField.NHandler.NControl.NSelectChannel.Close();

      // Next 버튼 (Right)
      fieldObject.SelectChannel.Control.MoveButton.Handler
        = new NGameProcess.NField.NHandler.NControl.NSelectChannel.Move();
      
      Build(fieldObject.SelectChannel.Group);
    }
    
    /// <summary>
    /// Can be called again with a new group while the screen is open; it rebuilds the index map and
    /// refreshes visible slots.
    /// </summary>
    public static void Build(Logic.NFeature.GameServer.Group group)
    {
      Field fieldObject = Static.Instance.Field;
      
      if(null == fieldObject.SelectChannel)
      {
        return;
      }

      fieldObject.SelectChannel.Group = group;
      
      fieldObject.SelectChannel.DicChannel.Clear();
      
      // 현재 채널을 표시
      Logic.NFeature.GameServer.Channel channel
        = Logic.Static.Entity.GameServer.ConnectedChannel;
      
      // The message is a format string whose first argument is the connected channel's number.
      string text = ClientLogic.Table.NFlyweight.NLanguage
        .Language.Static.Instance.GetMessage("SelectChannel_CurrentChannel");
      
      string channelStr
        = string.Format(text, channel.ChannelIndex.ToString());
      fieldObject.SelectChannel.Control.ConnectedChannel
        .SetText(channelStr, false);

      // 채널 갯수
      int channelCount = fieldObject.SelectChannel.Group.ChannelTree.Count;
      
      // 채널 리스트를 동적할당 한다.
      if(channelCount != fieldObject.SelectChannel.Control.ChannelList.Count)
      {
        // 리스트의 기존 내용들을 제거 한다.
        fieldObject.SelectChannel.Control.ChannelList.RemoveAll();
        
        // 20개 채널은 모두 Empty로 표시하기 위해 20개의 아이템 리스트가 선정되어 있다.
        int itemCount = channelCount > 20 ? channelCount : 20;
        
        // 리스트를 할당 한다.
        fieldObject.SelectChannel.Control.ChannelList.CreateList(itemCount);
        // The callback fills slots as they scroll into view, reading DicChannel by slot index.
        fieldObject.SelectChannel.Control.ChannelList
          .SetCallback(new UIDraggablePanel2.ChangeIndexDelegate(CallbackUpdateList));
        
        // 델리게이트 연결 (igaworks button 바인딩으로 도중에 변경일 불가로 list는 재생성하는 방향으로 수정)
        fieldObject.SelectChannel.Control.ChannelList
          .Link(new NGameProcess.NField.NHandler.NControl.NSelectChannel.Select());
      }
      
      // RemoveAll, CreateList가 Async 호출이기 때문에 다음 리스트의 정보는 그대로 일 수 있다.
      // 이를 대비해서 새로 채워넣어줘야함에 유의!!!
      int tableIndex = 0;
      // DicChannel maps consecutive slot positions 0, 1, 2… to channels in ChannelTree order, not
      // to the tree keys.
      foreach(KeyValuePair<UInt16, Channel> data
        in fieldObject.SelectChannel.Group.ChannelTree)
      {
        Channel logicChannel = data.Value;
        fieldObject.SelectChannel.DicChannel.Add(tableIndex, logicChannel);
        ++tableIndex;
      }
      
      // 현재 리스트의 동작 중인 아이템들을 순회하면서 정보 갱신
      foreach(UIListItem item in fieldObject.SelectChannel.Control.ChannelList.DraggablePanel.ShownList)
      {
        ChannelListItem channelItem = item.GetComponent<ChannelListItem>();
        // Slots past the last channel find no entry and are shown as Empty.
        int index = channelItem.Item.Index;

        Channel logicChannel = null;
        fieldObject.SelectChannel.DicChannel.TryGetValue(index, out logicChannel);
        
        SetChannelListItem(channelItem, logicChannel);
      }
    }
    
    /// <summary>
    /// Marks the picked slot and stores its channel, but only if that channel is alive and has
    /// room.
    /// </summary>
    public static void SelectChannelSlot(NGameObject.NControl.NSelectChannel.ChannelListItem listItem)
    {
      Field fieldObject = Static.Instance.Field;
      
      int index = listItem.Item.Index;
      
      Channel selectedLogicChannel = null;
      bool result
        = fieldObject.SelectChannel.DicChannel.TryGetValue(index, out selectedLogicChannel);
      if(false == result)
      {
        return;
      }

      Channel logicChannel = null;
      fieldObject.SelectChannel.DicChannel.TryGetValue(index, out logicChannel);
      
      // 조건 확인
      bool isAlive = selectedLogicChannel.Alive;
      bool isVacancy 
        = selectedLogicChannel.Connection < selectedLogicChannel.MaxConnection ? true : false;
      // Dead or full channels cannot be selected; the previous selection stays as it was.
      if(false == isAlive || false == isVacancy)
      {
        return;
      }
      
      // 현재 리스트의 동작 중인 아이템들을 순회하면서 정보 갱신
      foreach(UIListItem item in fieldObject.SelectChannel.Control.ChannelList.DraggablePanel.ShownList)
      {
        ChannelListItem channelItem = item.GetComponent<ChannelListItem>();
        // Only visible items are cleared, which is enough because the highlight is set on the
        // clicked item.
        channelItem.SelectBox.SetActive(false);
      }
      
      ChannelListItem selectedItem = listItem;
      selectedItem.SelectBox.SetActive(true);

      // 선택하면 현재 리스트에 해당하는 채널 인덱스를 보관한다.
      fieldObject.SelectChannel.FocusInfraIndex = selectedLogicChannel.InfraIndex;
      fieldObject.SelectChannel.IsSelect = true;
    }
    
    private static void Clear()
    {
      Field fieldObject = Static.Instance.Field;
      
      // 리스트 객체를 제거 한다.
      fieldObject.SelectChannel.Control.ChannelList.RemoveAll();
      
      // 리스트가 Acnyc로 호출되기 때문에 RemoveAll 처리가 완료되기 전에 
      // 리스트에 값을 채워 넣지 않게 방지한다.
      fieldObject.SelectChannel.DicChannel.Clear();
      
      fieldObject.SelectChannel.IsSelect = false;
    }
    
    /// <summary>
    /// A null channel means an unused slot, which is drawn as Empty.
    /// </summary>
    private static void SetChannelListItem(ChannelListItem listItem, Channel logicChannel)
    {
      listItem.ConnectingMark.SetActive(false);
      if(null == logicChannel)
      {
        listItem.SetType(ChannelListItem.EType.Empty);
        return;
      }

      //현재 접속하고 있는 채널을 눈에 띄게...
      UInt16 curInfraIndex = Logic.Static.Entity.GameServer.ConnectedChannel.InfraIndex;
      // Compared by infra index, so the same channel is marked wherever it sits in the list.
      if(curInfraIndex == logicChannel.InfraIndex)
      {
        listItem.ConnectingMark.SetActive(true);
      }
      
      // 채널 번호를 지정
      listItem.ChannelNumber.SetText(logicChannel.ChannelIndex.ToString(), false);
      
      // 각 아이템 슬롯은 비어있거나, 채워진 채널로 설정
      // 비어 있는지 채워졌는지 결정은 서버 상태에 따라 수정함
      bool isAlive = logicChannel.Alive;
      // A channel counts as having room only while Connection is below MaxConnection; equal counts
      // as full.
      bool isVacancy 
        = logicChannel.Connection < logicChannel.MaxConnection ? true : false;
      if(true == isAlive && true == isVacancy)
      {
        listItem.SetType(ChannelListItem.EType.Normal);
        return;
      }
      
      // Both dead and full channels are drawn as Full.
      listItem.SetType(ChannelListItem.EType.Full);
    }
    
    private static void CallbackUpdateList(UIListItem item, int index)
    {
      Field fieldObject = Static.Instance.Field;
      
      ChannelListItem channelItem = item.GetComponent<ChannelListItem>();
      
      // 서버 부족으로 채널중복 가능성이 있기 때문에
      // 테이블의 Key를 Index로 사용해서는 안됨
      Channel logicChannel = null;
      fieldObject.SelectChannel.DicChannel.TryGetValue(index, out logicChannel);
      
      // 아이템 슬롯을 갱신
      SetChannelListItem(channelItem, logicChannel);
    }
  }
}
