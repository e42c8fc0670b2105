/*
 * Holds five button groups, M, A, P, L and E, plus confirm and fault buttons and one flag per
 * group. Shuffle enables one random button in each group and disables the rest. Clear resets the
 * five flags, and InitializeButtons and SetButtons set a handler or a state on every button of one
 * group.
 */
using System;
using NGameProcess.NField.NFunction;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using NLogic = Logic.Static;
using NBase.NObject.NFlyweight;
using NBase.NObject;
using UnityEngine;

namespace NGameObject.NControl
{
	public class MacroPreventPopup : IControl
	{
		public CUIButton BtnConfirm;
		public CUIButton BtnFault;
		public CUIButton[] ArrayBtnM;
		public CUIButton[] ArrayBtnA;
		public CUIButton[] ArrayBtnP;
		public CUIButton[] ArrayBtnL;
		public CUIButton[] ArrayBtnE;
		
		public bool isActiveM;
		public bool isActiveA;
		public bool isActiveP;
		public bool isActiveL;
		public bool isActiveE;

		public override void SetBackButton()
		{
		}

        #region 버튼에 대한 처리부분
        
        /// <summary>
        /// Range with int arguments excludes the maximum, so no is always a valid index. With 4
        /// buttons and no = 2, button 2 is enabled and 0, 1 and 3 are disabled. An empty array
        /// gives no = 0 and the loop does nothing.
        /// </summary>
        private void Shuffle(CUIButton[] array)
        {
            int no = UnityEngine.Random.Range(0, array.Length);

            for (int i = 0, icount = array.Length; i < icount; ++i)
            {
                // Every button first gets SetState(false, true), the same reset InitializeButtons
                // applies, before it is enabled or disabled.
                array[i].SetState(false, true);

                if (i != no)
                {
                    array[i].Disable();
                }
                    
                else 
                {
                    array[i].Enable();
                }
                    
            }
        }

		public void Shuffle()
		{
			Shuffle(this.ArrayBtnM);
			Shuffle(this.ArrayBtnA);
			Shuffle(this.ArrayBtnP);
			Shuffle(this.ArrayBtnL);
			Shuffle(this.ArrayBtnE);
		}

		public void Clear()
        {
			this.isActiveM = false;
			this.isActiveA = false;
			this.isActiveP = false;
			this.isActiveL = false;
			this.isActiveE = false;
        }

		public void InitializeButtons(CUIButton[] array, IHandler handler)
		{
			for (int i = 0, icount = array.Length; i < icount; ++i )
			{
				array[i].Handler = handler;
				array[i].SetState(false, true);
			}
		}

		public void SetButtons(CUIButton[] array, bool active)
		{
			for (int i = 0, icount = array.Length; i < icount; ++i)
			{
				array[i].SetState(active, true);
			}
		}
        #endregion
    }
}
