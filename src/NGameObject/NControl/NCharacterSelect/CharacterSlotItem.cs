/*
 * Character selection slot. It holds the objects shown for the empty and filled states, buttons,
 * name plate parts, attach points, the character data and creature, and four loaded effect
 * resources. OnDestroy unloads any effect stored in those four properties when the component is
 * destroyed. SlotOffset holds the slot's position while cycling through scroll slots.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using NGameObject.NObject;
using static Logic.NFeature.Account;

namespace NGameObject.NControl.NCharacterSelect
{
  public class CharacterSlotItem : MonoBehaviour
  {
    // 현재 클래스의 값을 갖는곳
    private GameObject                characterObject = null;

    // 빈공간인 경우 표시해줌
    public GameObject                 EmptySet;

    // 캐릭터가 생성된 슬롯인 경우 표시해줌
    public GameObject                 CharacterSet;

    // 빈공간이고 캐릭터가 없는 경우가 현재 상태인 경우
    public GameObject 								EmptyCharacterLeft;
    // 빈공간이고 캐릭터가 있는 경우가 현재 상태인 경우
    public GameObject 								EmptyCharacterRight;
    // 빈공간 대기상태 이펙트가 붙을 위치
    public GameObject 								EmptyEffectAttachPoint;
    public CharacterData              CharacterData { get; set; }
    public CUIButton                  BuySlotButton;
    public CUIButton                  CharacterSelectButton;
    public GameObject                 CharacterAttachPoint;
    public GameObject                 CharacterEffectAttachPoint;
    public Creature                   CharacterCreature { get; set; }
    public GameObject                 NamePlateFocus;
    public GameObject                 NamePlateIdle;
    public CUIText                    NickNameText;
    public CUISprite                  RaceFlag;
    public CUISpriteAnimNew           BurningEventEffect;
    public GameObject                 WaitDeletePlate;


    /// <summary>
    /// This class never assigns these four; it only releases them in OnDestroy.
    /// </summary>
    public NBase.NObject.Resource.GameObject CharacterEffectObject1 { get; set; }
    public NBase.NObject.Resource.GameObject CharacterEffectObject2 { get; set; }
    public NBase.NObject.Resource.GameObject EmptyBasicEffectObject { get; set; }
    public NBase.NObject.Resource.GameObject EmptyBuyEffectObject { get; set; }

    // 스크롤 슬롯을 돌면서 이동해야할때 사용
    public int                        SlotOffset { get; set; }

    /// <summary>
    /// Unity calls this when the component or its object is destroyed. Each of the four effect
    /// properties is checked on its own, so any mix of set and unset effects is handled, and a null
    /// one is skipped.
    /// </summary>
    void OnDestroy()
    {
      if (CharacterEffectObject1 != null)
      {

        NBase.NProcess.NPerform.Resource.Unload(CharacterEffectObject1);

        // Cleared after unloading so the property no longer refers to the released resource.
        CharacterEffectObject1 = null;
      }

      if (CharacterEffectObject2 != null)
      {
        NBase.NProcess.NPerform.Resource.Unload(CharacterEffectObject2);

        CharacterEffectObject2 = null;
      }

      if (EmptyBasicEffectObject != null)
      {
        NBase.NProcess.NPerform.Resource.Unload(EmptyBasicEffectObject);

        EmptyBasicEffectObject = null;
      }
      
      if (EmptyBuyEffectObject != null)
      {
        NBase.NProcess.NPerform.Resource.Unload(EmptyBuyEffectObject);

        EmptyBuyEffectObject = null;
      }
    }
  }
}
