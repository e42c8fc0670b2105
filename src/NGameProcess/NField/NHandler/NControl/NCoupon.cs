/*
 * Drives the coupon code popup. Input empties the shown text and opens the on-screen keyboard with
 * CallbackInput. CallbackInput mirrors each keystroke into the popup and warns once each time the
 * code grows past MaxMessageLength. Submit closes the keyboard, checks that a send is allowed,
 * rejects an empty code, cuts it to the maximum length and requires English letters and digits. It
 * then calls Coupon.Send and posts QA_Coupon. Close and Confirm both just unload the popup and
 * clear Field.CouponPopup.
 */
using NBase;
using NBase.NObject;
using NBase.NObject.NFlyweight;
using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NStatic;
using NGameProcess.NStatic;
using UnityEngine;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using NGameProcess.NField.NFunction.NResource;

namespace NGameProcess.NField.NHandler.NControl
{
	namespace NCoupon
	{
		/// <summary>
		/// Unloads the popup, then drops the field's reference so the null checks in Input,
		/// CallbackInput and Submit see it as closed.
		/// </summary>
		public class Close : NBase.NObject.IHandler
		{
			public Close()
			{
			}

			public void OnDown()
			{
			}

			public void OnLongDown()
			{
			}
			
			public void OnHover()
			{
			}
			
			public void OnUp()
			{
				Field field = NGameObject.NObject.Static.Instance.Field;
				
				NGameProcess.NField.NFunction.NResource.NUI.Loader<CouponPopup>.Unload(field.CouponPopup);
				
				field.CouponPopup = null;
			}
		}

		/// <summary>
		/// Same steps as Close.
		/// </summary>
		public class Confirm : NBase.NObject.IHandler
		{
			public Confirm()
			{
			}

			public void OnDown()
			{
			}

			public void OnLongDown()
			{
			}
			
			public void OnHover()
			{
			}
			
			public void OnUp()
			{
				Field field = NGameObject.NObject.Static.Instance.Field;
				
				NGameProcess.NField.NFunction.NResource.NUI.Loader<CouponPopup>.Unload(field.CouponPopup);
				
				field.CouponPopup = null;
			}
		}

		public class Input : NBase.NObject.IHandler
		{
			public Input()
			{
			}

			public void OnDown()
			{
			}

			public void OnLongDown()
			{
			}
			
			public void OnHover()
			{
			}
			
			public void OnUp()
			{
				Field field = NGameObject.NObject.Static.Instance.Field;

				// Nothing happens when the popup is not open.
				if (null == field.CouponPopup)
				{
					return;
				}
				
				// The shown text is emptied before the keyboard opens, so each input session
				// starts from a blank code.
				field.CouponPopup.Control.SetMessage(string.Empty);
				
				// CallbackInput is handed to the keyboard as its input callback.
				NGameProcess.NStatic.Keyboard.Open(new NGameObject.NObject.NStatic.Keyboard.InputCallback(CallbackInput), true);
			}

			/// <summary>
			/// Keyboard callback; if the popup has closed meanwhile it closes the keyboard and
			/// stops. Text over the limit is still shown, and MaxMessageLengthFlag makes the notice
			/// appear once per overflow. With a limit of 16, typing a 17th character notifies and
			/// an 18th does not. Deleting back to 16 resets the flag, so the next overflow notifies
			/// again.
			/// </summary>
			public void CallbackInput(string text, bool isEnd)
			{
				CouponPopup couponPopup = NGameObject.NObject.Static.Instance.Field.CouponPopup;
				
				if (couponPopup == null)
				{
					NGameProcess.NStatic.Keyboard.Close();
					return;
				}				
				
				NGameObject.NControl.CouponPopup control = couponPopup.Control;
				if( control.MaxMessageLength < text.Length )
				{
					if( false == control.MaxMessageLengthFlag )
					{
						control.MaxMessageLengthFlag = true;
						
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Coupon_MaxCodeLength_Over");
					}
				}
				else
				{
					control.MaxMessageLengthFlag = false;
				}
				NGameObject.NObject.Static.Instance.Field.CouponPopup.Control.SetMessage(text);
			}
		}

		public class Submit : NBase.NObject.IHandler
		{
			public Submit()
			{
			}

			public void OnDown()
			{
			}

			public void OnLongDown()
			{
			}
			
			public void OnHover()
			{
			}
			
			public void OnUp()
			{
				// The keyboard is closed first, so it closes even when a check below returns
				// early.
				NGameProcess.NStatic.Keyboard.Close();
				
				Field field = NGameObject.NObject.Static.Instance.Field;
				
				if (field.CouponPopup == null)
				{
					return;
				}
				
				// When IsSend returns false the submit stops with no message; Send below runs only
				// after every check passes.
				if (Logic.Static.Entity.User.Property.Coupon.IsSend() == false)
				{
					return;
				}
				
				// 길이 확인
				if (0 >= field.CouponPopup.Text.Length)
				{
					// An empty code only shows a notice and sends nothing.
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Coupon_NoneCode");
					return;
				}
				
				// 길이 확인
				if (field.CouponPopup.Text.Length > field.CouponPopup.Control.MaxMessageLength)
				{
					// Codes over the limit are cut instead of rejected; with a limit of 16, a
					// 20-character entry is submitted as its first 16 characters.
					field.CouponPopup.Text = field.CouponPopup.Text.Substring(0, field.CouponPopup.Control.MaxMessageLength);
				}
				
				// The cut code must match the MIX_English_Number pattern; otherwise
				// Coupon_WrongText is shown and nothing is sent.
				bool isRegular = NBase.NObject.Static.Instance.Regular.IsRegular(NBase.NObject.StringRegular.RegexType.MIX_English_Number, field.CouponPopup.Text);

				if (isRegular == false)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Coupon_WrongText");
					return;
				}
				
				// Called just before the packet goes out, after IsSend allowed it and the text
				// passed every check.
				Logic.Static.Entity.User.Property.Coupon.Send();
				
				// Sends the possibly shortened text, since the Substring result was written back
				// to Text.
				Logic.NPerform.NGame.NOperate.QA_Coupon.Send(field.CouponPopup.Text);
			}
		}
	}
}
