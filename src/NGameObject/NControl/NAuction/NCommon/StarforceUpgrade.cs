/*
 * Shows a star count by turning on the first N non-null objects in StarforceList and turning off
 * the rest. Count keeps the last value that was accepted.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NAuction.NCommon
{
  public class StarforceUpgrade : MonoBehaviour
  {
    private int count;
    
    public List<GameObject> StarforceList;

    public int Count
    {
      get { return this.count; }
    }


    public void Clear()
    {
      foreach(GameObject cursor in this.StarforceList)
      {
        if(null == cursor)
        {
          continue;
        }

        cursor.SetActive(false);
      }

      this.count = 0;
    }

    /// <summary>
    /// Negative counts and counts above the list length are ignored, leaving the display and Count
    /// unchanged. Null entries are skipped without being counted, so a list [a, null, b] with count
    /// 2 lights a and b.
    /// </summary>
    public void SetStarforce(int count)
    {
      if(0 > count)
      {
        return;
      }

      if(this.StarforceList.Count < count)
      {
        return;
      }

      this.Clear();
      this.count = count;

      int starforceCount = 0;
      foreach(GameObject cursor in this.StarforceList)
      {
        if(null == cursor)
        {
          continue;
        }
        if(count <= starforceCount)
        {
          break;
        }

        ++starforceCount;
        cursor.SetActive(true);
      }
    }
  }
}
