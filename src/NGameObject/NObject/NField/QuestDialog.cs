using Task = Logic.NTable.NFlyweight.NQuest.Task;
using Dummy = Logic.NTable.NFlyweight.NDummy.Dummy;
using Logic.NFeature;
using NGameObject.NObject.NField.NControl;
using System.Collections.Generic;

namespace NGameObject.NObject.NField
{
	namespace NControl
	{
		/// <summary>
		/// NPC 대화창.
		/// </summary>
		public class QuestDialog : AObjectControl
		{
			/// <summary>
			/// Casts the attached control; null when it is absent or of another type.
			/// </summary>
			public NGameObject.NControl.QuestDialog Control {
				get {
					return this.GetControl() as NGameObject.NControl.QuestDialog;
				}
			}


            /// <summary>
            /// 서버로부터 받은 테스크들을 초기화 하고 세팅한다.
            /// CompleteList는 수행가능하게 이미 열려있는 테스크와 수행 가능한 테스크가 스택형식으로 인덱스에 따라 담겨 있습니다
            /// CompleteList의 마지막 인수는 현재 NPC의 대화창에 보여지는 TaskFlyweight
            /// StartList는 CompleteList의 마지막을 선택하였을 때 일수도 있고 모든 테스크를 수행한 경우에만 CompleteList에서 갈 수도있다.
            /// </summary>
            public List<Task.BinaryFlyweight> CompleteList { get; set; }

            /// <summary>
            /// 서버로부터 받은 테스크들을 초기화 하고 세팅한다.
            /// CompleteList는 수행가능하게 이미 열려있는 테스크와 수행 가능한 테스크가 스택형식으로 인덱스에 따라 담겨 있습니다
            /// CompleteList의 마지막 인수는 현재 NPC의 대화창에 보여지는 TaskFlyweight
            /// StartList는 CompleteList의 마지막을 선택하였을 때 일수도 있고 모든 테스크를 수행한 경우에만 CompleteList에서 갈 수도있다.
            /// </summary>
            public List<Task.BinaryFlyweight> StartList { get; set; }

            /// <summary>
            /// 서버로 보낼 테스크를 세팅할 때 사용
            /// </summary>
            public Task.BinaryFlyweight SelectedTask { get; set; }
            /// <summary>
            /// 플레이어Creature
            /// </summary>
            public Creature PlayerPortraitCreature { get; set; }

            /// <summary>
            /// 대화창의 Npc Creature Dictionary Key Value
            /// </summary>
            public Dictionary<Dummy.BinaryFlyweight, Creature> NpcPortraitCreatureTree { get { return this.npcPortraitCreatureTree; } }
            /// <summary>
            /// Created once and never replaced, so entries stay until removed; keys are the
            /// dialog's dummy flyweights.
            /// </summary>
            private Dictionary<Dummy.BinaryFlyweight, Creature> npcPortraitCreatureTree = new Dictionary<Dummy.BinaryFlyweight,Creature>();

            /// <summary>
            /// 해당 NPC를 호출하는 Agent
            /// </summary>
            public IAgent OwnerAgent { get; set; }

            /// <summary>
            /// 대화창 텍스트
            /// </summary>
            public NBase.NObject.Resource.TextAsset TextAsset { get; set; }

            /// <summary>
            /// 배경이 필요한지
            /// </summary>
            public bool NeedBackground { get; set; }


            /// <summary>
            /// Separate from PlayerPortraitCreature; null until assigned.
            /// </summary>
            public Creature PlayerCloneOnNPCCreature { get; set; }

        }
	}
}
