/*
 * Numbers the CUIButtons listed in arrObj and gives them all one handler, following one level of
 * nested groups. For example, arrObj [A, group(B, C), D] gives A 0, B 1, C 2 and D 3, with
 * PartsCount 4.
 */
using UnityEngine;

using NBase.NObject;

namespace UIBase
{
	namespace NComponent
	{
		// 해당클래스는 CUIButton관련하여 ReturnKey를 자동으로 지정하고,
		// Handler를 자동으로 지정해 주기 위해 필요.
		public class CUIGroup : IComponent
		{
			public GameObject[] arrObj;

			int partsCount = 0;
			
			public int PartsCount
			{
				get
				{ 
					return partsCount;
				}
			}

			public void Link( IHandler handler )
			{
				int count = 0;

				foreach( GameObject item in arrObj )
				{
					CUIGroup cuiGroup = item.GetComponent< CUIGroup >();
					if( null != cuiGroup )
					{
						// The nested group's entries are all treated as buttons, so a group inside
						// it is not followed further.
						foreach( GameObject cuiGroupItem in cuiGroup.arrObj )
						{
							CUIButton cuiButton = cuiGroupItem.GetComponent< CUIButton >();
							cuiButton.SetReturnKey( count );
							cuiButton.Handler = handler;
							++count;
						}
					}
					else
					{
						CUIButton cuiButton = item.GetComponent< CUIButton >();
						cuiButton.SetReturnKey( count );
						cuiButton.Handler = handler;
						++count;
					}
				}

				// Holds the number of keys handed out, which is one more than the highest key.
				partsCount = count;
			}
		}
	}//namespace NComponent
}//namespace UIBase
