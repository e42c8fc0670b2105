/*
 * Declares a guild grade authority table. Each row, keyed by Grade, holds one yes/no flag for each
 * guild action a member of that grade may take, such as approving joins or forcing members out.
 * The Static singleton facade is built with an Extend whose hooks do nothing.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NGuild
{
	public class GradeAuthority
	{
		[Flyweight("GuildGradeAuthority")]
		public class Flyweight : AFlyweight
		{
			public Index						Grade;				// 계급
			public Bool							JoinApprove;		// 가입 승인
			public Bool							ChangeJoinCondition;// 가입조건 변경
			public Bool							CompulsoryLeave;	// 강제 탈퇴
			public Bool							DeleteNoticeBoardText;	// 게시판글 삭제
			public Bool							OpenGuildParty;	// 길드파티 모집
			public Bool							WritePromotionalArticle;	// 홍보글 쓰기

			public Flyweight() : base()
			{
				// Grade uses the Index field type, the same type other tables use for their row
				// index. No defaults are set here for the six flags.
				Grade					= new Index		( "Grade",					this);
				JoinApprove				= new Bool		( "JoinApprove",			this);
				ChangeJoinCondition		= new Bool		( "ChangeJoinCondition",	this);
				CompulsoryLeave			= new Bool		( "CompulsoryLeave",		this);
				DeleteNoticeBoardText	= new Bool		( "DeleteNoticeBoardText",	this);
				OpenGuildParty			= new Bool		( "OpenGuildParty",			this);
				WritePromotionalArticle= new Bool		( "WritePromotionalArticle",this);
			}
		}		
		
		private class Extend : IExtend
		{
			public Extend()
			{
			}
			
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
			
			}
			
			public void OnAfterLink()
			{
			}
			
			public void OnAfterValidate()
			{

			}
			
		}
		public class Static : Facade<Flyweight>
		{
			public Static() : base(new Extend())
			{
			}
			
			private static Static instance = new Static();
			public static Static Instance { get{ return instance; } }
		}
	}
}
