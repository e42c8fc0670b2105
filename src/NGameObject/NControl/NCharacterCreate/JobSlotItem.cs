/*
 * List item for one job choice: a select button, plain and active portraits, and the job table
 * entry it stands for.
 */
using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;
using Logic.NTable.NFlyweight.NCharacter;

namespace NGameObject.NControl.NCharacterCreate
{
  public class JobSlotItem : UIListItem
  {
    // 현재 클래스의 값을 갖는곳
    private GameObject characterObject = null;

    public CUIButton  SelectButton;

    // 클래스 포트레잇 이미지
    public CUISprite  BasicPortrait;
    public CUISprite  ActivePortrait;

    public Job.Flyweight JobFlyweight { get; set; }
  }
}
