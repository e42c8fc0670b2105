using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NCharacterCreate
{
  /// <summary>
  /// Dialog for entering a nickname before creating the character.
  /// </summary>
  public class NickNameDialog : MonoBehaviour
  {
    // 닉네임 입력 버튼
    public CUIButton NickNameInputButton;
    // 입력한 닉네임 표시 텍스트
    public CUIText NickNameText;

    public CUIButton ConfirmButton;
    public CUIButton CancelButton;
    public TweenPosition TwinPosition;
    public UIPanel Panel;

    // 진행 유무
    public bool sendCreate { get; set; }

  }
}
