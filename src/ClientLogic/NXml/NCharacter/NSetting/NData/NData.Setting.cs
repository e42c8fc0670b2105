using System.Collections.Generic;

namespace ClientLogic.NXml.NCharacter.NSetting.NData {
    #region 그룹
    /// <summary>
    /// One level of the part hierarchy: child groups and the names of its own nodes.
    /// </summary>
    public class Group {
        /// <summary>
        /// 생성자
        /// </summary>
        public Group()
        {
            this.listChildGroup = new List<Group>();
            this.listNode = new List<string> ();
            this.Name = string.Empty;
        }

        /// <summary>
        /// 이름
        /// </summary>
        /// <value>
        /// 이름
        /// </value>
        public string Name {get;set;}

        /// <summary>
        /// 그룹에 해당하는 노드 리스트
        /// </summary>
        /// <value>
        /// 그룹에 해당하는 노드 리스트
        /// </value>
        public List<string> listNode {get;set;}

        /// <summary>
        /// 하위 그룹 리스트
        /// </summary>
        /// <value>
        /// 하위 그룹 리스트
        /// </value>
        public List<Group> listChildGroup {get;set;}
    }
    #endregion
	
    #region 스킨
    /// <summary>
    /// 스킨 정보 데이터
    /// </summary>
    public class Skin {
        /// <summary>
        /// 생성자
        /// </summary>
        public Skin()
        {
            this.Node = string.Empty;
            this.ItemPath = string.Empty;
			AssetBundle		= string.Empty;
			Asset			= string.Empty;
        }

		/// <summary>
		/// 노드 이름
		/// </summary>
		/// <value>
		/// 노드 이름
		/// </value>
		public string Node {get;set;}
		
		/// <summary>
		/// 아이템 코드
		/// </summary>
		/// <value>
		/// 아이템 코드
		/// </value>
		public string ItemPath {get;set;}
		
		public string AssetBundle	{get;set;}
		public string Asset			{get;set;}
    }
    #endregion

    #region Sort

    /// <summary>
    /// Sort
    /// </summary>
    public class Sort {
        /// <summary>
        /// 생성자
        /// </summary>
        public Sort () {
            this.Name = string.Empty;
            this.mapNode = new Dictionary<CharacterSetting.Node, Node> ();
        }
		
        /// <summary>
        /// 이름
        /// </summary>
        /// <value>
        /// 이름
        /// </value>
        public string Name { get; set; }
		
        /// <summary>
        /// Sort
        /// </summary>
        /// <value>
        /// Sort
        /// </value>
        public Dictionary<CharacterSetting.Node, Node> mapNode { get; set; }

        /// <summary>
        /// 레이어 찾기
        /// </summary>
        /// <param name='nodeFlyweight'>
        /// 노드
        /// </param>
        /// <param name='layer'>
        /// 레이어
        /// </param>
        public bool GetLayer (CharacterSetting.Node nodeFlyweight, out int layer, out string anim) {
            // The out values are reset first, so a false return leaves layer 0 and an empty anim.
            layer = 0;
            anim = string.Empty;

            Node sortNode = null;
            // The Node instance is the key, so lookups depend on how that type defines equality.
            this.mapNode.TryGetValue (nodeFlyweight, out sortNode);
            if (null == sortNode) {
                return false;
            }

            layer = (int)sortNode.Layer;
            anim = sortNode.Animation;
            return true;
        }
    }
    #endregion

    #region Duplicate

    /// <summary>
    /// 중복 제한
    /// </summary>
    public class Duplicate {
        /// <summary>
        /// 생성자
        /// </summary>
        public Duplicate()
        {
            this.Name = string.Empty;
            this.Subject  = string.Empty;
        }

        /// <summary>
        /// 이름
        /// </summary>
        /// <value>
        /// 이름
        /// </value>
        public string Name {get;set;}

        /// <summary>
        /// 구분자
        /// </summary>
        /// <value>
        /// 구분자
        /// </value>
        public string Subject {get;set;}
    }
    #endregion

    #region 표정
    /// <summary>
    /// 표정 플라이웨이트 클래스
    /// </summary>
    public class Face {
        /// <summary>
        /// 생성자
        /// </summary>
        public Face()
        {
            this.Name = string.Empty;
            this.StandTime = 0;
            this.Flyweight = null;
        }

        /// <summary>
        /// 이름
        /// </summary>
        /// <value>
        /// 이름
        /// </value>
        public string Name {get;set;}

        /// <summary>
        /// 대기 시간
        /// </summary>
        /// <value>
        /// 대기 시간
        /// </value>
        public int StandTime {get;set;}

        /// <summary>
        /// 표정 연출 플라이웨이트
        /// </summary>
        public ClientLogic.Table.NFlyweight.NCharacter.Facial.Flyweight Flyweight;
    }
    #endregion

}
