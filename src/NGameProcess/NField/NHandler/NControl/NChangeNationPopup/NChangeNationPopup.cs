/**
 * @file NChangeNationPopup.cs
 * @brief NChangeNationPopup 관련 핸들러의 모음. 
 */
namespace NGameProcess.NField.NHandler.NControl.NChangeNationPopup
{
	using NBase;
	using NGameObject;
	using NGameObject.NResource;
	using NGameProcess.NField.NFunction;
	
	using Logic;
	
	using UnityEngine;
	using PlayerPrefs = UnityEngine.PlayerPrefs;
	
	//! NChangeNationPopup 닫기 버튼의 핸들러
	public class Cancel : NBase.NObject.IHandler
	{
		//! 생성자. Do nothing.
		public Cancel()
		{
		}
		
		//! Do nothing.
		public void OnDown() {}
		//! Do nothing.		
		public void OnLongDown() {}
		//! Do nothing.
		public void OnHover() {}
		
		//! NChangeNationPopup 닫기 버튼을 클릭(up)했을 경우 NChangeNationPopup을 끈다.
		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeNationPopup>.Unload(field.ChangeNationPopup);
			field.ChangeNationPopup = null;
		}
	}
	
	//! NChangeNationPopup의 확인 버튼 핸들러
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm()
		{
		}
		
		//! Do nothing.
		public void OnDown() {}
		//! Do nothing.		
		public void OnLongDown() {}
		//! Do nothing.
		public void OnHover() {}
		
		//! 확인 버튼을 클릭(up)했을 경우 NChangeNationPopup을 끄고 어플리케이션을 종료한다.
		public void OnUp()
		{
			// Only a region code with a server URL entry is accepted; otherwise the popup stays
			// open and nothing is saved.
			string nationCode = NGameObject.NObject.Static.Instance.Field.ChangeNationPopup.Control.NationCode;
			
			if(!ClientLogic.NXml.Config.DicServerURL.ContainsKey(nationCode))
				return;
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;			
			NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeNationPopup>.Unload(field.ChangeNationPopup);
			field.ChangeNationPopup = null;
			
			// The chosen region is saved under "Nation" before quitting, so it takes effect on the
			// next launch rather than in this session.
			PlayerPrefs.SetString("Nation", nationCode);
			Application.Quit();
		}
	}
}
