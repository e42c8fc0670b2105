namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NQuestMenu
{
    using System.Collections.Generic;
    using Logic.NTable.NFlyweight.NQuest;
    using static NGameObject.NObject.NField.Quest;
    using IContext = NGameObject.NObject.NField.SystemTutorial.Subject.IContext;

    /// <summary>
    /// Strategy컨텐츠 형식을 정의하는 컨텐츠 클래스
    /// </summary>
    public class Context : IContext
    {
        /// <summary>
        /// Context 생성자
        /// </summary>
        public Context()
        {
            // All four lists start out empty, so ClearFake can loop over them even when StartFake
            // saved nothing into one of them.
            CompleteList = new List<Task.BinaryFlyweight>();
            StartableList = new List<Task.BinaryFlyweight>();
            ProcessList = new List<Task.BinaryFlyweight>();
            DrawnearList = new List<Task.BinaryFlyweight>();
        }

        /// <summary>
        /// 완료할 수 있는
        /// </summary>
        public List<Task.BinaryFlyweight> CompleteList { get; private set; }

        /// <summary>
        /// 시작할 수 있는
        /// </summary>
        public List<Task.BinaryFlyweight> StartableList { get; private set; }

        /// <summary>
        /// 진행중인
        /// </summary>
        public List<Task.BinaryFlyweight> ProcessList { get; private set; }

        /// <summary>
        /// 록신을 받을 수 있는
        /// </summary>
        public List<Task.BinaryFlyweight> DrawnearList { get; private set; }

        /// <summary>
        /// 추천 퀘스트
        /// </summary>
        public Task.BinaryFlyweight RecommendTask { get; set; }

        /// <summary>
        /// 추천 퀘스트 우선순위
        /// </summary>
        public TRecommend.EWeight RecommendWeight { get; set; }

        /// <summary>
        /// 진행 중인 퀘스트 Task 객체
        /// </summary>
        public global::Logic.NFeature.NProperty.Quest.Task RunTask { get; set; }

        /// <summary>
        /// 가짜 퀘스트 인덱스
        /// </summary>
        public ushort fakeQuestindex { get; set; }
    }
}
