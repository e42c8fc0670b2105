using UnityEngine;

namespace UIBase
{
  /// <summary>
  /// Component on each manager prefab that UIMain loads, one per EManager value.
  /// </summary>
  public abstract class IManager : MonoBehaviour
  {
    public abstract void Initialize();
    public abstract void Terminate();
  }
}
