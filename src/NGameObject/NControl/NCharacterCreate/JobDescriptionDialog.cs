using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NCharacterCreate
{
  /// <summary>
  /// Texts for the selected job's name, stats, descriptions and usable weapons.
  /// </summary>
  public class JobDescriptionDialog : MonoBehaviour
  {
    // 직업 이름
    public CUIText JobNameText;

    // 상세 설명
    public CUIText StatCombat;
    public CUIText StatHealth;
    public CUIText StatMana;
    public CUIText StatCritical;

    // 간단 설명
    public CUIText Description;

    // 자세한 설명
    public CUIText DetailDescription;

    // 사용가능한 무기
    public CUIText UseWeapon;

  }
}
