/*
 * Drives the cooldown display each frame. Skill cooldowns in Progress update their UI. Finished or
 * cancelled skill cooldowns are reported, gathered in listRemove and unregistered after the loop.
 * Item cooldowns follow the same pattern, but pass remaining time only to the teleport UI. Last,
 * potion slots are shaded by elapsed Mulung Dojo time in theme-dungeon worlds.
 */
using System.Collections.Generic;
using static NGameObject.NObject.NField.CoolTime;
using Logic.NTable.NFlyweight.NItem;

namespace NGameProcess.NField.NStatic.NUpdater
{
	internal static class CoolTime
	{
		/// <summary>
		/// This list is static and shared by the skill and item passes, and it is cleared before
		/// and after each pass.
		/// </summary>
		private static List<int> listRemove = new List<int>();

		public static void Update()
		{
			listRemove.Clear();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			var enumerator = field.SkillCoolTime.GetEnumerator();
			while(enumerator.MoveNext())
			{
				var pair = enumerator.Current;
				var handle = pair.Key;
				var info = pair.Value;

				// 쿨타임 중일 때.
				if(Info.EState.Progress == info.State)
				{
					NFunction.Skill.UpdateCoolTime(handle, info.RemainTick, info.Ratio);
				}
				// 쿨타임이 종료됐을 때.
				else if(Info.EState.Finish == info.State)
				{
					NFunction.Skill.FinishCoolTime(handle);
					listRemove.Add(pair.Key);
				}
				// 쿨타임 취소되었을 때.
				else if(Info.EState.Cancel == info.State)
				{
					NFunction.Skill.CancelCoolTime(handle);
					listRemove.Add(pair.Key);
				}
				// 쿨타임 중지.
				else
				{
				}
			}

			var f = listRemove.GetEnumerator();
			while(f.MoveNext())
			{
				int listElement = f.Current;
				// Unregistering waits until the enumeration of SkillCoolTime has finished.
				NFunction.Skill.UnRegistCoolTime(listElement);
			}

			listRemove.Clear();
			

			#region 포션 쿨타임
			var itemenumerator = field.ItemCoolTIme.GetEnumerator();
			while (itemenumerator.MoveNext())
			{
				var pair = itemenumerator.Current;
				var key = pair.Key;
				var info = pair.Value;

				// Item cooldowns are keyed by item index, which is looked up here to read the
				// teleport settings.
				Item.BinaryFlyweight itemfly = Item.Static.Instance.BinaryContainer.SearchIndex(key);

				if (Info.EState.Progress == info.State)
				{
					// Only teleport items whose Spend is false pass on their remaining ticks;
					// other items in progress are left untouched.
					if(false == itemfly.Teleport.Null )
					{
						if(false == itemfly.Teleport.Spend)
							NFunction.ItemTeleport.UpdateCoolTime(info.RemainTick);
					}
				}
				// 쿨타임이 종료됐을 때.
				else if (Info.EState.Finish == info.State)
				{
					listRemove.Add(pair.Key);
				}
				// 쿨타임 취소되었을 때.
				else if (Info.EState.Cancel == info.State)
				{
					listRemove.Add(pair.Key);
				}
				// 쿨타임 중지.
				else
				{
				}
			}

			f = listRemove.GetEnumerator();
			while (f.MoveNext())
			{
				int listElement = f.Current;
				NFunction.ItemTeleport.UnRegistCoolTime(listElement);
			}

			listRemove.Clear();
			#endregion
			
			UpdateMulungDojoCoolTime();
		}

		public static void UpdateMulungDojoCoolTime()
		{
			// Potion slots are updated only in a theme-dungeon world with an active Mulung Dojo
			// and an open panel.
			var eType = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.eType;
			if(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.ThemaDungeon != eType)
				return;

			Logic.NFeature.NProperty.ThemaDungeon themaDungeon = Logic.Static.Entity.User.ThemaDungeon;

			if (themaDungeon.MulungDojo == null)
				return;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (field.MulungDojoPanel == null || null == field.MulungDojoPanel.Control)
				return;

			var panel = field.MulungDojoPanel.Control;

			System.TimeSpan total = panel.endTime - panel.startTime;
			// A zero or negative panel duration is skipped, which also keeps the ratio below from
			// dividing by zero.
			if(total.TotalSeconds <= 0)
				return;

			System.DateTime nowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();

			// After endTime, every potion slot and view slot is set to 0.
			if(nowTime > panel.endTime)
			{
				var enumerator3 = field.MainInterface.Control.ControlContainer.ListPotionSlot.GetEnumerator();
				while (enumerator3.MoveNext())
				{
					var slot = enumerator3.Current;

					slot.CoolTime.SetData(0.0f, string.Empty);
				}
				var enumerator4 = field.MainInterface.Control.ControlContainer.ListPotionViewSlot.GetEnumerator();
				while (enumerator4.MoveNext())
				{
					var slot = enumerator4.Current;

					slot.CoolTime.SetData(0.0f, string.Empty);
				}
			}
			else
			{
				var span = nowTime - panel.startTime;
				// The ratio is elapsed time over total time: 30 s into a 120 s panel gives 0.25,
				// and both slot lists receive it.
				var ratio = (float)span.Ticks / (float)total.Ticks;

				var enumerator3 = field.MainInterface.Control.ControlContainer.ListPotionSlot.GetEnumerator();
				while (enumerator3.MoveNext())
				{
					var slot = enumerator3.Current;

					slot.CoolTime.SetData(ratio, string.Empty);
				}
				var enumerator4 = field.MainInterface.Control.ControlContainer.ListPotionViewSlot.GetEnumerator();
				while (enumerator4.MoveNext())
				{
					var slot = enumerator4.Current;

					slot.CoolTime.SetData(ratio, string.Empty);
				}
			}
		}
		private class Remove
		{
			private int handle;
		}
	};
}
