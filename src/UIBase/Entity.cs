/*
 * Builds one manager per EManager value when constructed. For each value it instantiates a prefab
 * loaded from Resources at the manager path plus the value's name, parents it under the given
 * MonoBehaviour, and stores its IManager component under that value. The typed properties look up
 * a stored component and cast it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UIBase
{
  public class Entity
  {
    Dictionary<EManager, IManager> managerTree;
    MonoBehaviour main;
    public bool IsDebug;
    public bool IsDebugBreak;

    public Entity(MonoBehaviour main)
    {
      this.main = main;
      managerTree = new Dictionary<EManager, IManager>();

      foreach (string name in System.Enum.GetNames(typeof(EManager)))
      {
        if (System.Enum.IsDefined(typeof(EManager), name) == false) continue;
        EManager e = (EManager)System.Enum.Parse(typeof(EManager), name);
        Load(e);
      }
    }

    public CameraManager CameraManager
    {
      get
      {
        // The as cast yields null if the component stored under this key is not a CameraManager.
        return managerTree[EManager.UICameraManager] as CameraManager;
      }
    }
    public DepthManager DepthManager
    {
      get
      {
        return managerTree[EManager.UIDepthManager] as DepthManager;
      }
    }

    void Load(EManager name)
    {
      // Enum names that share an underlying value parse to the same key, so an alias is skipped
      // here rather than making Add throw.
      if (managerTree.ContainsKey(name)) return;
      
      GameObject go = GameObject.Instantiate(Resources.Load(ReferenceCollection.Path.MANAGER_PATH + name)) as GameObject;
      go.transform.parent = main.transform;
      go.transform.localScale = Vector3.one;
      IManager managable = go.GetComponent<IManager>();
      managerTree.Add(name, managable);
    }
  }

}
