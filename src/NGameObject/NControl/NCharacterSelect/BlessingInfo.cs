/*
 * Holds the icon sprite and button of a blessing indicator.
 */
using UnityEngine;
using UIBase.NComponent;
using NBase.NObject;

namespace NGameObject.NControl.NCharacterSelect
{
  public class BlessingInfo : MonoBehaviour
  {
    public CUISprite Icon;
    public CUIButton Button;
  }
}
