using UnityEngine;

namespace UIBase.NObject
{
  /// <summary>
  /// Base of the interface objects built from prefabs, as IComponent is of the components.
  /// </summary>
  public abstract class IObject : MonoBehaviour
  {
  }
}
