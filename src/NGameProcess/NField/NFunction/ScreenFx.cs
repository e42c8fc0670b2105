/*
 * Shows one full-screen effect at a time on the current field. Open closes any earlier effect,
 * checks that the field, its main interface control and a table entry for the code exist, then
 * starts a load and stores the loaded object and its table entry on the field. When the load
 * finishes, LoadCompleteOpen collects the texture assets, scales the timings and plays the effect.
 * It closes the effect instead when data is missing. Close stops the effect, unloads the object
 * and clears the field's reference.
 */
using System.Linq;
using System.Collections.Generic;    
using Swift.Infra;
using NBase.NObject.NFlyweight;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;

using P = ClientLogic.Table.NFlyweight.NEffect.ScreenFx;

using UnityEngine;

namespace NGameProcess.NField.NFunction
{
		
  public static class ScreenFx
  {
    public static void Open(string code)
    {
      // Closing first stops and unloads any earlier effect before fieldObject.ScreenFx is
      // replaced.
      Close();
      
      Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;
      if(null == fieldObject)
      {
        return;
      }
      
      NGameObject.NControl.MainInterface mainInterface
      	= global::NGameObject.NObject.Static.Instance.Field.MainInterface.Control;
      if(null == mainInterface)
      {
        //main interface wiil be added to list after Essence load
        return;
      }
      
      // An unknown code gives null, so nothing is loaded and the screen stays without an effect.
      P.Flyweight flyweight = P.Static.Instance.Container.SearchCode(code);
      if(null == flyweight)
      {
        return;
      }
      
      fieldObject.ScreenFx
        = NGameProcess.NField.NFunction.NResource
            .NUI.Loader<NGameObject.NObject.NField.NControl.ScreenFx>.Load(
              new Loader<NGameObject.NObject.NField.NControl.ScreenFx>.
                LoadSuccess(LoadCompleteOpen));
      // LoadCompleteOpen reads this entry back from the loaded object and closes the effect if it
      // finds null.
      fieldObject.ScreenFx.Flyweight = flyweight;
    }
    
    private static void LoadCompleteOpen(
      NGameObject.NObject.NField.NControl.ScreenFx objectControl)
    {
      NGameObject.NControl.MainInterface mainInterface
      	= global::NGameObject.NObject.Static.Instance.Field.MainInterface.Control;
      
      P.Flyweight flyweight = objectControl.Flyweight;
      if(null == flyweight)
      {
      	Close();
      	return;
      }
      
      if(null == objectControl.Control.ScreenEffect)
      {
      	Close();
        return;
      }
      
      // asset
      List<Asset> assetList = new List<Asset>();
      // Elements without an asset are skipped; if none remain, the effect is closed rather than
      // played.
      foreach(P.TextureElement textureElement in flyweight.TextureElements)
      {
      	if(null == textureElement.AssetFlyweight)
      	{
      		continue;
      	}
      	assetList.Add(textureElement.AssetFlyweight);
      }
      if(0 == assetList.Count)
      {
      	Close();
      	return;
      }
      
      // animation
      float lifeTime = flyweight.LifeTime.Value * 0.001f;
      int loopCount = flyweight.LoopCount.Value;
      // Fade times are scaled by 0.001 like lifeTime, so 500 becomes 0.5, while loopCount passes
      // unchanged.
      float fadeInTime = flyweight.FadeInTime.Value * 0.001f;
      float fadeOutTime = flyweight.FadeOutTime.Value * 0.001f;
      
      objectControl.Control.ScreenEffect.gameObject.SetActive(true);
      
      // do animation
      objectControl.Control.ScreenEffect.Play(
        assetList, lifeTime, fadeInTime, fadeOutTime, loopCount);
    }
    
    public static void Close()
    {
      Field fieldObject = global::NGameObject.NObject.Static.Instance.Field;
      if(null == fieldObject)
      {
        return;
      }
      
      // Without a loaded effect there is nothing to stop or unload, so repeated Close calls end
      // here.
      if(null == fieldObject.ScreenFx)
      {
        return;
      }
      
      // 효과를 강제종료한다.
      if(null != fieldObject.ScreenFx.Control.ScreenEffect)
      {
      	fieldObject.ScreenFx.Control.ScreenEffect.Stop();
      }
      
      // 객체를 반환한다.
      Loader<NGameObject.NObject.NField.NControl.ScreenFx>
        .Unload(fieldObject.ScreenFx);
      fieldObject.ScreenFx = null;
    }
  }
}
