using System.Collections.Generic;
using UnityEngine;

namespace ClientLogic.NXml.NCharacter.NAnimation.NData {

    /// <summary>
    /// Per-frame placement of one named part group, filled by the Group loader.
    /// </summary>
    public class Group
    {
		public Group()
		{
			Name 		= string.Empty;
			Offset 		= Vector2.zero;
			Rotation 	= 0.0f;
		}
		
		/// <summary>
		/// 그룹 이름
		/// </summary>
		/// <value>
		/// 그룹 이름
		/// </value>
		public string Name {get;set;}
		
        /// <summary>
        /// 그룹 오프셋
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        public Vector2 Offset {get;set;}
		
        /// <summary>
        /// 그룹 Z값 회전
        /// </summary>
        /// <value>
        /// The rotation.
        /// </value>
        public float Rotation {get;set;}
		
        public CharacterSetting.Group CharacterGroup {get;set;}
    }

    /// <summary>
    /// Per-frame entry for one node, filled by the Node loader; Enable defaults to true when built
    /// directly.
    /// </summary>
    public class Node
    {
		public Node()
		{
			Name 		= string.Empty;
			Animation 	= string.Empty;
			Offset 		= Vector2.zero;
			Enable		= true;
		}
		
		/// <summary>
		/// 이름
		/// </summary>
		/// <value>
		/// 이름
		/// </value>
		public string	Name	{get;set;}
		
		/// <summary>
		/// 애니메이션
		/// </summary>
		/// <value>
		/// 애니메이션
		/// </value>
		public string	Animation{get;set;}
		
		/// <summary>
		/// 액티브
		/// </summary>
		/// <value>
		/// 액티브
		/// </value>
		public bool		Enable	{get;set;}
		
		public Vector2	Offset	{get;set;}
    }

    /// <summary>
    /// MaxDelay starts at zero and grows by each frame's delay as the file is read.
    /// </summary>
    public class Data
    {
		public Data()
		{
			AnimationName 	= string.Empty;
			Length			= 0;
			MaxDelay		= 0;
			Loop			= false;
			ListFrames		= new List<Frame>();
	    }
		
		/// <summary>
		/// 이름
		/// </summary>
		/// <value>
		/// 이름
		/// </value>
		public string AnimationName { get; set; }
		
		/// <summary>
		/// 길이
		/// </summary>
		/// <value>
		/// 길이
		/// </value>
		public int Length { get; set; }
		
		/// <summary>
		/// 최대 딜레이 타임
		/// </summary>
		/// <value>
		/// 최대 딜레이 타임
		/// </value>
		public uint MaxDelay { get; set; }
		
		/// <summary>
		/// 루프 타입
		/// </summary>
		/// <value>
		/// 루프 타입
		/// </value>
		public bool Loop { get; set; }
		
		/// <summary>
		/// 프레임 리스트
		/// </summary>
		/// <value>
		/// 프레임 리스트
		/// </value>
		public List<Frame> ListFrames { get; set; }
    }
}
