/*
 * Checks whether opening a box item fits in the user's bag. It counts the bag slots that the
 * package entries need, skipping entries whose Limit flag is false. For choice boxes it also skips
 * entries not chosen in ChoiceTree. It then compares that count with the free bag slots, and
 * through the out values it reports the slots needed and any shortfall.
 */
using System;
using System.Collections.Generic;
using Logic;
using Logic.NFeature;


namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw.NCommon
{
	public static class Common
	{	
		public			static	bool	IsUseBox_EnoughBagSpace	( Logic.NFeature.Item itemFeature, Dictionary< byte, UInt16 > ChoiceTree, out int needSpace, out int lackSpace )
		{
			needSpace = 0;
			lackSpace = 0;
			// The index grows on every path, skipped entries included, so it stays equal to the
			// entry's position, which ChoiceTree keys use.
			byte		getItemListIndex = 0;

			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = itemFeature.Base.Flyweight;
			// A non-box item returns false with both out values left at 0.
			if ( flyweight.Box.Null )
				return false;

			Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight PackageItemsFlyweight = flyweight.Box.PackageItems;

			foreach( Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item eachItem in PackageItemsFlyweight.Items )
			{
				if (eachItem.ItemCode.Package.Place.Flyweight.Limit.Value == false)
				{
					getItemListIndex++;
					continue;
				}

				if ( flyweight.Box.UseChoice == true )
				{
					// 선택하지 않았으면 패쓰
					bool		isContain = ChoiceTree.ContainsKey( getItemListIndex );
					if ( isContain == false )
					{
						getItemListIndex++;
						continue;
					}
				}

				// (줄)업데이트
				int divquotient = eachItem.StackCount.Value / eachItem.ItemCode.StackCount;
				int remainder = eachItem.StackCount.Value % eachItem.ItemCode.StackCount;
				if ( remainder != 0 )
					divquotient++;
					
				needSpace += divquotient;
				getItemListIndex++;
			}

			// 가방 공간
			int maxBagCount = Logic.Static.Entity.User.Bag.Size;
			int useBagCount = Logic.Static.Entity.User.Bag.NumerableItemCount;
			int remainCount = maxBagCount - useBagCount;
			// A box that is the last of its stack frees its own slot when used, so that slot is
			// added to the free space here.
			if ( itemFeature.Base.Flyweight.Package.Place.Flyweight.Limit.Value == true 
				&& Logic.NFeature.Item.GetStackCount( itemFeature ) == 1 )
				remainCount += 1;

			// For example, 4 free and 6 needed gives -2, so lackSpace is 2 and the result is
			// false.
			int resultValue = remainCount - needSpace;
			if ( resultValue < 0 )
			{
				lackSpace = System.Math.Abs(resultValue);
				return false;
			}

			return true;
		}
	}
}
