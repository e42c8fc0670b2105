/*
 * Drives one row of the potential-valuation list. The row shows an item's icon, name and option
 * lines, and plays a two-stage effect. SetName picks the normal or the wide name label by the
 * width of the text it was given. StartEffect arms the effect, and Update moves it forward once
 * per frame: first the process animation, then the complete animation, then a timed hold, then a
 * finished state that IsFinish reports. SetPotential turns option key/value pairs into formatted
 * label text using the option tables and a number-format strategy for each label.
 */
using UnityEngine;
using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;
using EPercent = Logic.NTable.NSubFlyweight.Option.Type.EPercent;
using EPermill = Logic.NTable.NSubFlyweight.Option.Type.EPermill;

namespace NGameObject.NControl.NTransactionSet.NPotentialValuation
{
	public class Item : UIBase.NObject.NList.UIListItem, IPotential
	{
		/// <summary>
		/// Ready means idle. Effect2_Begin lasts a single Update, which only swaps the two
		/// animations.
		/// </summary>
		private enum EffectState
		{
			Ready = 0,
			Effect1 = 1,
			Effect2_Begin = 2,
			Effect2 = 3,
			Complete = 4,
		}
		
		private ushort index;
		private ushort listKeyIndex;

		public ushort Index
		{
			set {index = value;}
			get {return index;}
		}
		
		public ushort ListKeyIndex
		{
			set {listKeyIndex = value;}
			get {return listKeyIndex;}
		}
		
		public UIBase.NComponent.CUISprite ItemIcon;
		public UIBase.NComponent.CUISprite ItemGrade;
		public UIBase.NComponent.CUIText Name;
		public UIBase.NComponent.CUIText Price;
		public UIBase.NComponent.CUIText MaxName;
		public UIBase.NComponent.CUISpriteAnim EffectProcess;
		public UIBase.NComponent.CUISpriteAnim EffectComplete;
		
		public GameObject MaxNameObject;
		
		public Vector2 StartLocalPosition;
		
		private EffectState effectState = EffectState.Ready;
		
		private float effectProcessTime = 1.0f;
		private float effectProcessAccumTime = 0.0f;
		
		public void SetName(string name)
		{
			Name.SetText(name);
			
			// Width above which the name moves to the alternate label. The width is read after
			// SetText, so it measures the new text.
			int MaxNameildth = 218;
			if(MaxNameildth < Name.Label.width)
			{
				Name.gameObject.SetActive(false);
				MaxNameObject.SetActive(true);
				MaxName.SetText(name);
				
			}
			else
			{
				Name.gameObject.SetActive(true);
				MaxNameObject.SetActive(false);
			}
			
		}
		/// <summary>
		/// Must be called before Update does anything, because Update returns early while the state
		/// is Ready. It also resets the hold timer to zero.
		/// </summary>
		public void StartEffect()
		{
			EffectComplete.gameObject.SetActive(false);
			EffectProcess.gameObject.SetActive(true);
			
			EffectProcess.Initialize();
			
			effectState = EffectState.Effect1;
			effectProcessAccumTime = 0.0f;
			
		}
		
		/// <summary>
		/// Effect1 waits for EffectProcess.IsFinished. Effect2_Begin shows EffectComplete. Effect2
		/// hides both animations once the hold time has passed.
		/// </summary>
		public void Update()
		{
			if(effectState == EffectState.Ready)
				return;
			
			if(effectState == EffectState.Effect1)
			{
				if(EffectProcess.IsFinished == false)
					return;
				
				effectState = EffectState.Effect2_Begin;
			}
			else if(effectState == EffectState.Effect2_Begin)
			{
				EffectProcess.gameObject.SetActive(false);
				EffectComplete.gameObject.SetActive(true);
				
				EffectComplete.Initialize();
				
				effectState = EffectState.Effect2;
				
			}
			else if(effectState == EffectState.Effect2)
			{
				// Time is added after the check, so the hold runs a little past one second. With
				// 0.3 s frames it ends on the fifth Effect2 frame, when the sum has reached 1.2.
				if(effectProcessAccumTime > effectProcessTime)
				{
					EffectProcess.gameObject.SetActive(false);
					EffectComplete.gameObject.SetActive(false);
					effectState = EffectState.Complete;
				}
				
				effectProcessAccumTime += Time.deltaTime;
			}
				
		}
		
		/// <summary>
		/// True only after Effect2's hold ends, and it stays true until StartEffect is called
		/// again.
		/// </summary>
		public bool IsFinish()
		{
			if(effectState == EffectState.Complete)
				return true;
			else
				return false;
		}
		
		public System.Collections.Generic.List<UIBase.NComponent.CUIText> listPotential = new System.Collections.Generic.List< UIBase.NComponent.CUIText>();
		
		/// <summary>
		/// Each dictionary entry fills the next label in listPotential, in enumeration order.
		/// listPotential therefore needs at least as many labels as tree has entries.
		/// </summary>
		public void SetPotential ( System.Collections.Generic.Dictionary< short, int > tree )
		{
			int potentialIndex = 0;
			foreach( System.Collections.Generic.KeyValuePair< short, int > cell in tree )
			{
				short key = cell.Key;
				int value = cell.Value;
				
				// The key gives the option row. That row's Code then selects both the label row
				// and the enum member parsed below.
				Logic.NTable.NFlyweight.NItem.Option.Flyweight optionFlyweight = Logic.NTable.NFlyweight.NItem.Option.Static.Instance.Container.SearchIndex( key );
				
				string code = optionFlyweight.Code.Value;

				ClientLogic.Table.NFlyweight.NItem.OptionLabel.Flyweight labelFlyweight = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode( code );
			
				NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy strategy = labelFlyweight.UINumberFormat.Value as NGameProcess.NField.NFunction.NStrategy.NOptionLabel.IStrategy;
				
				// Stays empty when SortType is none of the three handled kinds, so the line shows
				// only the label and the separator.
				string convertedValue = string.Empty;
				
				if(optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Integer)
				{
					// Enum.Parse throws if code is not a member name of the chosen enum.
					EInteger option = (EInteger)System.Enum.Parse( typeof( EInteger ), code );
					convertedValue = strategy.GetConvertValue( option, value );
				}
				else if(optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Percent)
				{
					EPercent option = (EPercent)System.Enum.Parse( typeof( EPercent ), code );
					convertedValue = strategy.GetConvertValue( option, value );
				}
				else if(optionFlyweight.SortType == Logic.NTable.NFlyweight.NItem.Option.Type.Permill)
				{
					EPermill option = (EPermill)System.Enum.Parse( typeof( EPermill ), code );
					convertedValue = strategy.GetConvertValue( option, value );
				}
				
				listPotential[potentialIndex].SetText(labelFlyweight.Label.Value + " : " + convertedValue);
				potentialIndex++;
			}
		}
		
	}
}
