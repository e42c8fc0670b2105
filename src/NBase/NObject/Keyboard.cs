/*
 * Holds key bindings, each tying a Unity KeyCode to a handler or a UI button, or, in the two-code
 * form, a pair of codes to a handler. Each Key keeps a state per code that GetKeyState advances
 * one step per poll from Input.GetKey; PressTick and LongDown are only stored for callers. Regist
 * adds single-code keys only, and KeyList exposes the live list.
 */
namespace NBase.NObject
{
	using System.Collections.Generic;
	using UnityEngine;

	public class Keyboard
	{
		// Key
		public class Key
		{
			/// <summary>
			/// One press runs NONE, Down, On for as long as held, Up on release, then NONE.
			/// </summary>
			public enum EState
			{
				NONE = 0,
				Down,
				On,
				Up
			}

			// Create
			public Key(KeyCode code, NBase.NObject.IHandler control, UIBase.NComponent.CUIButton button)
			{
				duel = false;
				this.code = code;
				subCode = 0;
				handler = control;
				state = EState.NONE;
				subState = EState.NONE;
				this.button = button;
			}
			
			/// <summary>
			/// In the two-code form Code holds the first key argument and SubCode the second.
			/// </summary>
			public Key(KeyCode code, KeyCode subCode, NBase.NObject.IHandler control)
			{
				duel = true;
				this.code = code;
				this.subCode = subCode;
				handler = control;
				state = EState.NONE;
				subState = EState.NONE;
				button = null;
			}


			public KeyCode Code
			{
				get
				{
					return code;
				}
			}

			// Sub Code
			public KeyCode SubCode
			{
				get
				{
					return subCode;
				}
			}

			// Duel
			public bool Duel
			{
				get
				{
					return duel;
				}
			}

			public NBase.NObject.IHandler Handler
			{
				get
				{
					return handler;
				}
			}

			// Long
			public bool LongDown
			{
				get
				{
					return longDown;
				}

				set
				{
					longDown = value;
				}
			}

			// Press Tick
			public int PressTick
			{
				get
				{
					return pressTick;
				}

				set
				{
					pressTick = value;
				}
			}

			// State
			public EState State
			{
				get
				{
					return state;
				}

				set
				{
					state = value;
				}
			}

			// Sub State
			public EState SubState
			{
				get
				{
					return subState;
				}

				set
				{
					subState = value;
				}
			}

			/// <summary>
			/// Example of one press polled each frame from NONE: held gives Down, still held gives
			/// On and stays On, released gives Up, next poll gives NONE.
			/// </summary>
			public EState GetKeyState(KeyCode keyCode, EState currState)
			{
				if(Input.GetKey(keyCode))
				{
					switch(currState)
					{
					case EState.NONE:
						return EState.Down;
					case EState.Down:
					case EState.On:
						return EState.On;
					case EState.Up:
						return EState.Up;
					}
				}
				else
				{
					switch(currState)
					{
					case EState.Down:
					case EState.On:
						return EState.Up;
					case EState.NONE:
					case EState.Up:
						return EState.NONE;
					}
				}

				// Reached only for a currState outside the four defined values.
				return EState.NONE;
			}

			public UIBase.NComponent.CUIButton Button
			{
				get
				{
					return button;
				}
			}

			private bool		duel;	// Curr Key is Duel
			private KeyCode	code;
			private KeyCode	subCode;
			private EState	state;
			private EState	subState;
			private int		pressTick;
			private bool		longDown;
			private NBase.NObject.IHandler	handler;
			private UIBase.NComponent.CUIButton button;
		}

		// Constructor
		public Keyboard()
		{
		}

		public void Regist(KeyCode code, NBase.NObject.IHandler control)
		{
			Key key = new Key(code, control, null);
			this.keyList.Add(key);
		}
		public void Regist(KeyCode code, UIBase.NComponent.CUIButton button)
		{
			// A button binding leaves the handler null, so callers must check which of the two is
			// set.
			Key key = new Key(code, null, button);
			this.keyList.Add(key);
		}
		
		public List<Key> KeyList
		{
			get
			{
				return keyList;
			}
		}

		public void Clear()
		{
			this.keyList.Clear();
		}
		private List<Key> keyList	= new List<Key>();
	}
}
