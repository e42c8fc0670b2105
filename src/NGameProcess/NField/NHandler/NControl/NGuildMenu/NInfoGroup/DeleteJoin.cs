/*
 * Rejects a guild join request shown in a list item. OnUp is the only input callback that acts. It
 * takes the item from Temp.Key and ignores items without a Joiner. It then checks permission and
 * sends a delete-join request with the joiner's character number and name.
 */
using Swift.Infra;
using UnityEngine;
using NBase;
using UIBase;
using NGameProcess.NField.NFunction;
using NGameObject.NControl.NGuildMenu;
using NGameObject.NObject;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NInfoGroup
{
	///////////////////////////////////////////////////////////////////////////////////////////////
	//
	//  Class : DeleteJoin
	//
	///////////////////////////////////////////////////////////////////////////////////////////////
	public class DeleteJoin : NBase.NObject.IHandler
	{
		///////////////////////////////////////////////////////////////////////////////////////////
		// Constructor
		///////////////////////////////////////////////////////////////////////////////////////////

		public DeleteJoin()
		{
		}

		///////////////////////////////////////////////////////////////////////////////////////////
		// Method
		///////////////////////////////////////////////////////////////////////////////////////////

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
            NGameObject.NControl.NGuildMenu.InfoGroup infoGroup = NGameObject.NObject.Static.Instance.Field.GuildMenu.Control.InfoGroup;

			GuilderListItem guilderListItem = UIBase.NComponent.Static.Instance.Temp.Key as GuilderListItem;

			// Only items that hold a join request can be rejected.
			if (guilderListItem.Joiner == null)
				return;

			bool enableGuildReform =
				Logic.NConfig.NContents.Static.Instance.Container.IsEnableVersion(Logic.NConfig.NContents.Container.EType.GuildReform);

			// Under GuildReform, permission comes from the JoinApprove grade authority, and a
			// failure shows "Guild_NotLeaderorSubLeader". Otherwise only the guild leader may
			// reject, and a failure shows "Guild_NotLeader".
			if (enableGuildReform)
			{
				bool isGuildLeader = NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);
				bool canJoinApprove = NFunction.Guild.IsGuildGradeAuthority(Logic.Static.Entity.User, Logic.NFeature.Guild.GradeAuthority.EGradeAuthority.JoinApprove);

					if (canJoinApprove == false)
				{
					//토스트: 권한이 부족합니다.
					NFunction.NUI.SystemMessage.Notify("Guild_NotLeaderorSubLeader");
					return;
				}

			}
			else
			{
				bool isGuildLeader = NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User);

				if (isGuildLeader == false)
				{
					//토스트: 권한이 부족합니다.
					NFunction.NUI.SystemMessage.Notify("Guild_NotLeader");
					return;
				}
			}
			// Sent only after the permission check passes; the request carries the joiner's
			// character number and character name.
			Logic.NPerform.NGame.NGuild.QA_DeleteJoin.Send(guilderListItem.Joiner.charNo, guilderListItem.Joiner.viewData.charName);
		}
	}
}
