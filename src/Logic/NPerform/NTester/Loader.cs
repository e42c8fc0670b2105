/*
 * Builds a small XML-like text report of whether some flyweight table entries can be found by
 * code. It looks up two character classes, one dummy and one tribe in their static containers and
 * appends one element for each, writing Load Fail when the search returns null. The text is
 * returned to the caller, not written anywhere.
 */
using System;
using System.Reflection.Emit;
using Vector3 = UnityEngine.Vector3 ;
using Swift.Infra ;
using Logic.NTable ;
using Logic.NTable.NFlyweight ;
using NCharacter = Logic.NTable.NFlyweight.NCharacter;
using NDummy = Logic.NTable.NFlyweight.NDummy;
using NBattle = Logic.NTable.NFlyweight.NBattle;

namespace Logic.NPerform.NTester
{
	public static class Loader
	{
		public static string Execute()
		{
			// Lines end with \r\n and nested lines are indented with tabs.
			string xml = "<Table>\r\n" ;

			string name = "Swordman" ;

			NCharacter.Class.Flyweight classFlyweight = NCharacter.Class.Static.Instance.Container.SearchCode(name) ;
			if( classFlyweight == null )
			{
				xml += "	<Flyweight Name=\"Class\">" ;
				xml += "Load Fail</Flyweight>\r\n" ;

			}
			else
			{
				// The Swordman entry writes the searched name as Value, while the Magician entry
				// below writes the found Code instead.
				xml += "	<Flyweight Name=\""+ classFlyweight.Name +"\" Value=\""+ name +"\">" ;
				xml += "</Flyweight>\r\n" ;
			}

			name = "Magician" ;

			classFlyweight = NCharacter.Class.Static.Instance.Container.SearchCode(name) ;
			if( classFlyweight == null )
			{
				xml += "	<Flyweight Name=\"Class\">" ;
				xml += "Load Fail</Flyweight>\r\n" ;
			}
			else
			{
				xml += "	<Flyweight Name=\""+ classFlyweight.Name +"\" Code=\""+ classFlyweight.Code.Value +"\">" ;
				xml += "</Flyweight>\r\n" ;
			}

			string dummyName = "MonsterTest1" ;

			NDummy.Dummy.Flyweight dummyFlyweight = NDummy.Dummy.Static.Instance.Container.SearchCode( dummyName ) ;
			if( dummyFlyweight == null )
			{
				xml += "	<Flyweight Name=\"Dummy\">" ;
				xml += "Load Fail</Flyweight>\r\n" ;
			}
			else
			{
				// The dummy element holds its code and index as attributes and nests one Value
				// element with its Type.
				xml += "	<Flyweight Name=\""+ dummyFlyweight.Name +"\" code=\""+ dummyFlyweight.Code.Value +
															  "\" index=\""+ dummyFlyweight.Index.Value +
															 "\">\r\n" ;
				xml += "		<Value Type=\""+ dummyFlyweight.Type.Value +"\">" ;
				xml += "</Value>\r\n" ;
				xml += "	</Flyweight>\r\n" ;
			}

			string tribeName = "PC" ;

			NBattle.Tribe.Flyweight tribeFlyweight = NBattle.Tribe.Static.Instance.Container.SearchCode( tribeName ) ;
			if( tribeFlyweight == null )
			{
				xml += "	<Flyweight Name=\"Tribe\">" ;
				xml += "Load Fail</Flyweight>\r\n" ;
			}
			else
			{
				xml += "	<Flyweight Name=\""+ tribeFlyweight.Name +"\" Value=\""+ tribeName +"\">\r\n" ;
				// Writes one self-closing Value element per enemy, giving that enemy tribe's code.
				foreach( NBattle.Tribe.Flyweight.EnemyElement enemy in tribeFlyweight.Enemy)
				{
					xml += "		<Value Enemy=\""+ enemy.Tribe.Flyweight.Code.Value +"\" />\r\n" ;
				}
				xml += "	</Flyweight>\r\n" ;
			}

			xml += "</Table>\r\n" ;

			return xml ;
		}

	}
}
