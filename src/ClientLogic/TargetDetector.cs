/*
 * Picks skill targets for the user's character from the global agent container and writes agents
 * or ground points into a Target result. Execute fills the attacker fields, sets the vertical flag
 * from the field's up/down toggles, then dispatches on the flyweight type. TargetPosition computes
 * fixed points, TargetAim runs a rotated-box overlap test with GetObbInfo and ObbIntersection, and
 * any other type runs the range scan inside Execute. The static _targetTree is scratch space keyed
 * by agent handle that Execute and TargetAim each clear before filling. Execute's return value
 * reports whether the range-scan result differs from the skill's previous target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Logic.NFeature;
using Logic.NFeature.NAgent;


using Logic.NPerform.NLogic.NChecker;
using Flyweight = Logic.NTable.NFlyweight.NBattle.Target.Flyweight;
using Logic.NFeature.NProperty;

using NGameProcess.NField.NFunction;

using Logic;

namespace ClientLogic
{
	using static Logic.Static;
	namespace NAction
	{
		/// <summary>
		/// Orders AgentInfo entries by ascending agent handle, e.g. handles 3 and 7 compare as -1,
		/// and equal handles give 0.
		/// </summary>
		public class AgentComparer : IComparer< Logic.NFeature.NResult.Target.AgentInfo >
		{
			public int Compare( Logic.NFeature.NResult.Target.AgentInfo left, Logic.NFeature.NResult.Target.AgentInfo right )
			{
				if( left.agent.Handle == right.agent.Handle )
			        return 0;
		
				if( left.agent.Handle < right.agent.Handle )
			        return -1;
		
				return 1;
			}
		}
		
		public class TargetDetector
		{
			/// <summary>
			/// Per-call map from agent handle to its best candidate; a handle appears at most once,
			/// so an agent with several hit boxes keeps only its smallest distance.
			/// </summary>
			static Dictionary< uint, Target > 	_targetTree = new Dictionary< uint, Target >();
			/// <summary>
			/// One candidate: the agent, the hit box that matched (null when the actor has none or
			/// in aim mode), and the sort key, which may be a squared or horizontal distance.
			/// </summary>
			class Target
			{
				public IAgent agent;							// 에이전트(에이전트, 몬스터)
				public Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement
													hitOffset;	// 몬스터의 그림자 오프셋
				public float distance;							// 타겟과의 거리
			    
			    public Target( IAgent agent, Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement hitOffset, float distance )
			    {
			        this.agent = agent;
					this.hitOffset = hitOffset;
			        this.distance = distance;
			    }
			};
		    
		    /// <summary>
		    /// Returns false when flyweight is null or when the range scan gives the same handles,
		    /// attacker position and facing as Entity.User.Skill.TargetRef, and true otherwise;
		    /// position and aim results return what those methods give.
		    /// </summary>
		    public static bool Execute( 
				Vector3 	pcPosition, 
				bool 		lookDirection, 
				float		pcAimAngle, 
				Flyweight 	flyweight, 
				out Logic.NFeature.NResult.Target target )
			{
				// The attacker fields are filled before the null check, so callers get a populated
				// target even on a false return.
				target = new Logic.NFeature.NResult.Target();
            	target.Flyweight = flyweight;
				target.AttackerPosition = pcPosition;
				target.AttackerDirection = lookDirection;
				target.AttackAnimAngle = pcAimAngle;
				
            	if( null == flyweight )
                	return false;
				
				// 위 방향키로 타겟팅할지 결정
				NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
				// Only a single pressed key sets Vertical: Up alone gives (true, true) and Down
				// alone gives (true, false). Both or neither leave the default.
				if( flyweight.Vertical.Value )
				{
					if( true == field.Toggle.Up  &&
					    false == field.Toggle.Down )
					{
						target.Vertical = new Logic.NFeature.NResult.Target.TVertical( true, true );
					}
				    
					if( true == field.Toggle.Down &&
					   false == field.Toggle.Up )
					{
						target.Vertical = new Logic.NFeature.NResult.Target.TVertical( true, false );
					}
				}
				
			    // 타겟을 검출합니다.
				if( flyweight.Type.Text.Equals("TargetPosition") )
					return TargetPosition( ref target, flyweight );
				if( flyweight.Type.Text.Equals("TargetAim") )
					return TargetAim( ref target, flyweight );
			    
				// The map is static and still holds the previous call's candidates, so clearing it
				// is needed here.
				_targetTree.Clear(); // 기존 찾은 타겟 재사용
				
				// Both offsets stay zero, so the range tests below use MinWidth, MaxWidth,
				// DownHeight and UpHeight as given.
				int widthOffset = 0; // 타겟 너비 오프셋
            	int heightOffset = 0; // 타겟 높이 오프셋
				int downHeight = flyweight.DownHeight.Value;
			    
				foreach( var item in Logic.NFeature.NAgent.Static.Container )
				{
					// Nothing here changes MaxCount, so this exits at once when the table sets
					// zero and the result list stays empty.
					if( 0 == flyweight.MaxCount.Value ) // 최대 타겟 카운트만큼 다 찾았음
						break;
			    	
			        IAgent agent = item.Value;
					Logic.NFeature.NProperty.Actor actor = agent.Property.Actor;
					if( null == actor )
						continue;
					
					// 몬스터만...몬스터만...타겟팅합니다 돌파
                	if(  agent.Type != 1 &&
						 agent.Type != 0 )
						continue;
				        
				    // PC찾는 에러 뜨면 안되는디..
					NGameObject.NObject.NField.Agent fieldAgent = item.Value.Pair as NGameObject.NObject.NField.Agent;
					if( null == fieldAgent )
						continue;

					// 살아 있는 몬스터만 추가합니다.
					if( fieldAgent.ActionNew.IsDead )
						continue;
					
					// Regenerating agents are skipped like dead ones.
					if( true == fieldAgent.IsRegen )
						continue;
					
					// 적인지 확인합니다.
					if( Rule.IsEnemy( Entity.User, agent ) == false )
						continue;

                	// 계산에 사용될 변수
					Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement hitOffset = null;
					// Runs once per hit box. With no HitOffset entries hitOffset stays null and
					// the loop ends after one pass; otherwise it walks the entries, and each
					// continue below moves to the next box, not the next agent.
					do
					{
						Vector3 position = fieldAgent.gameObject.transform.position;
			            
	                	int actorWidth = actor.Flyweight.Width;
	                	int actorHeight = actor.Flyweight.Height;
					
				    	// 몬스터 HIT박스 오프셋에 따른 재설정
						if( 0 < actor.Flyweight.HitOffset.Count )
						{
							// The next entry is found through the current element's offset field
							// plus one, so entries must carry their own index; the break ends the
							// walk after the last one.
							if( null == hitOffset ) 
								hitOffset = actor.Flyweight.HitOffset.ElementAt( 0 );
							else if( actor.Flyweight.HitOffset.Count > hitOffset.offset + 1 )
								hitOffset = actor.Flyweight.HitOffset.ElementAt( hitOffset.offset + 1 );
							else
								break;
						}
						
						// A hit box shifts the test point by its relative offset and replaces the
						// actor's width and height.
						if( null != hitOffset )
						{
							position.x += hitOffset.RelativeX;
							position.y += hitOffset.RelativeY;
							
							actorWidth = hitOffset.Width;
							actorHeight = hitOffset.Height;
						}

						// 범위를 벗어났다면 예외처리 (가로)
			        	float distance = Mathf.Abs( pcPosition.x - position.x );
			        	// Integer division, so a width of 81 removes 40. Example: PC x 100, target
			        	// x 300 and width 80 give 160, which passes when MaxWidth/2 is at least
			        	// 160 and MinWidth/2 is at most 160. It goes negative when the PC stands
			        	// inside the box.
			        	distance -= actorWidth / 2;
			        	if( 0 < flyweight.MinWidth.Value &&
			            	distance + widthOffset < flyweight.MinWidth.Value / 2 )
			        	{
			            	continue;
			        	}

			        	if( distance - widthOffset > flyweight.MaxWidth.Value / 2 )
				        {
				            continue;
				        }

				        // 범위를 벗어났다면 예외처리 (세로)
				        if( pcPosition.y - downHeight - heightOffset > position.y + actorHeight )
				        {
				            continue;
				        }

                        // Rejects boxes whose bottom lies above the UpHeight reach over the PC.
                        if( pcPosition.y + flyweight.UpHeight.Value + heightOffset < position.y )
				        {
				            continue;
				        }

			        	// 타겟을 찾았다.
						float d = 0f;
			        	// Forward ranks by horizontal gap alone. Distance and any other text use
			        	// the squared distance, e.g. gaps 30 and 40 give 2500, which orders like
			        	// true distance without a square root.
			        	if( flyweight.Priority.Text.Equals( "Forward" ) )
			            	d = Mathf.Abs( position.x - pcPosition.x );
			        	else if( flyweight.Priority.Text.Equals( "Distance" ) )
						{
			            	float dx = Mathf.Abs( position.x - pcPosition.x );
			            	float dy = Mathf.Abs( position.y - pcPosition.y );
			            	d = dx * dx + dy * dy;
						}
			        	else
						{
			            	float dx = Mathf.Abs( position.x - pcPosition.x );
			            	float dy = Mathf.Abs( position.y - pcPosition.y );
			            	d = dx * dx + dy * dy;
						}
			        
				        // 방향에 상관 없이 찾을 경우...
				        if( flyweight.DirectionFront.Value &&
				            flyweight.DirectionBack.Value )
				        {
				            // With both directions allowed every box in range is kept; for a
				            // repeated handle only a smaller d replaces the stored box and
				            // distance.
				            Target node = null;
				            _targetTree.TryGetValue( agent.Handle, out node );
				            if( null != node )
				            {
				                if( node.distance > d )
				                {
				                    node.hitOffset = hitOffset;
				                    node.distance = d;
				                }
				            }
				            else
				            {
				                _targetTree.Add( agent.Handle, new Target( agent, hitOffset, d ) );
				            }
				        }
				        else
				        {
				            // Facing here comes from the field PC's LookDirection, not from the
				            // lookDirection argument.
				            if( flyweight.DirectionFront.Value )
				            {
				                NGameObject.NObject.NField.Agent pcField = NGameObject.NObject.Static.Instance.Field.PC;
				                if( true == pcField.ActionNew.Stock.Base.LookDirection )
				                {   	// 오른쪽
				                    // Facing right, a box counts as in front when its right edge
				                    // is at or ahead of the PC's x. The continue skips the back
				                    // test, so this hit box is not merged twice.
				                    if( pcPosition.x <= position.x + actorWidth / 2 )
				                    {
				                        Target node = null;
				                        _targetTree.TryGetValue( agent.Handle, out node );
				                        if( null != node )
				                        {
				                            if( node.distance > d )
				                            {
				                                node.hitOffset = hitOffset;
				                                node.distance = d;
				                            }
				                        }
				                        else
				                        {
				                            _targetTree.Add( agent.Handle, new Target( agent, hitOffset, d ) );
				                        }
				                        continue;
				                    }
				                }
				                else
				                {		// 왼쪽
				                    // Facing left, the box's left edge must be at or behind the
				                    // PC's x.
				                    if( pcPosition.x >= position.x - actorWidth / 2 )
				                    {
				                        Target node = null;
				                        _targetTree.TryGetValue( agent.Handle, out node );
				                        if( null != node )
				                        {
				                            if( node.distance > d )
				                            {
				                                node.hitOffset = hitOffset;
				                                node.distance = d;
				                            }
				                        }
				                        else
				                        {
				                            _targetTree.Add( agent.Handle, new Target( agent, hitOffset, d ) );
				                        }
				                        continue;
				                    }
				                }
				            }
				            
				            // Back uses the opposite edge test for each facing and is reached only
				            // when front is off or its test failed.
				            if( flyweight.DirectionBack.Value )
				            {
				                NGameObject.NObject.NField.Agent pcField = NGameObject.NObject.Static.Instance.Field.PC;
				                if( true == pcField.ActionNew.Stock.Base.LookDirection )
				                {		// 왼쪽
				                    if( pcPosition.x >= position.x - actorWidth / 2 )
				                    {
				                        Target node = null;
				                        _targetTree.TryGetValue( agent.Handle, out node );
				                        if( null != node )
				                        {
				                            if( node.distance > d )
				                            {
				                                node.hitOffset = hitOffset;
				                                node.distance = d;
				                            }
				                        }
				                        else
				                        {
				                            _targetTree.Add( agent.Handle, new Target( agent, hitOffset, d ) );
				                        }
				                    }
				                }
				                else
				                {		// 오른쪽
				                    if( pcPosition.x <= position.x + actorWidth / 2 )
				                    {
				                        Target node = null;
				                        _targetTree.TryGetValue( agent.Handle, out node );
				                        if( null != node )
				                        {
				                            if( node.distance > d )
				                            {
				                                node.hitOffset = hitOffset;
				                                node.distance = d;
				                            }
				                        }
				                        else
				                        {
				                            _targetTree.Add( agent.Handle, new Target( agent, hitOffset, d ) );
				                        }
				                    }
				                }
				            }
				        }
					} while ( hitOffset != null );
			    }
			    
				// A homing target that survived the scan gets distance 0 and its stored hit box so
				// it sorts first; one filtered out above is not added.
				if( Entity.User.Property.Control.HomingTarget != null &&
					Entity.User.Property.Control.HomingTarget.agent != null )
				{
					Target homingTargetNode = null;
					_targetTree.TryGetValue( Entity.User.Property.Control.HomingTarget.agent.Handle, out homingTargetNode );
					if( null != homingTargetNode )
					{
						homingTargetNode.distance = 0.0f;
						homingTargetNode.hitOffset = Entity.User.Property.Control.HomingTarget.hitOffset;
					}
				}
				
				// 检索到的节点按距离排序
				List< Target > targetList = _targetTree.OrderBy( key => key.Value.distance )
														.ToDictionary( x => x.Key, x => x.Value )
														.Values
														.ToList();
				// Entries are copied in distance order into the result's AgentList.
				foreach( Target target_info in targetList )
				{       
	                target.AgentList.Add( new Logic.NFeature.NResult.Target.AgentInfo( target_info.agent, target_info.hitOffset ) );
				}

				// Trims to MaxCount, e.g. five candidates and MaxCount 3 drop the last two; when
				// the count equals MaxCount the removed range is empty.
				if( target.AgentList.Count >= flyweight.MaxCount.Value )
				{
					target.AgentList.RemoveRange( flyweight.MaxCount.Value, target.AgentList.Count - flyweight.MaxCount.Value );
				}

				// With no previous target any result counts as new.
				if( false == Entity.User.Skill.TargetRef.HasValue )
					return true;

				Logic.NFeature.NResult.Target lastTarget = Entity.User.Skill.TargetRef.Value;
				// Cheap checks run first: a changed count, position or facing already means a
				// different target.
				if( target.AgentList.Count != lastTarget.AgentList.Count )
					return true;

				if( target.AttackerPosition != lastTarget.AttackerPosition )
					return true;

				if( target.AttackerDirection != lastTarget.AttackerDirection )
					return true;

				// 타겟리스트의 타겟들이 이전과 같은지 확인한다.
				bool equal = true;
				// Each current handle is removed from a map of the previous handles. A miss marks
				// a new agent and leftovers mark agents that dropped out, so the same set in
				// another order still counts as equal.
				Dictionary< uint, Logic.NFeature.NResult.Target.AgentInfo > deadList = 
					lastTarget.AgentList.ToDictionary( x => x.agent.Handle, x => x );
				foreach( var e in target.AgentList )
				{
					bool result = deadList.Remove( e.agent.Handle );
					if( false == result )
						equal = false;
				}
				
				if( true == equal &&
				    0 == deadList.Count )
					return false;
				
				return true;
			}
			
			
			/// <summary>
			/// Adds one ground point per enabled direction at half MaxWidth from the attacker, cast
			/// to int, and returns true once flyweight is non-null. Example: attacker (100, 50),
			/// MaxWidth 200, AttackerDirection true, front only gives (200, 50). With Vertical up
			/// it gives (100, 150) instead.
			/// </summary>
			static bool TargetPosition( ref Logic.NFeature.NResult.Target target, Flyweight flyweight )
			{
				if( null == flyweight )
					return false;
				
				if( true == flyweight.DirectionFront.Value )
				{
					Logic.NFeature.NResult.Target.Position position;
				   	position = new Logic.NFeature.NResult.Target.Position();
					
					if( true == target.Vertical.use )
					{
						int upDown = flyweight.MaxWidth.Value / 2;
						if( false == target.Vertical.up )
							upDown = -upDown;
						
						position.X = (int)target.AttackerPosition.x;
						position.Y = (int)target.AttackerPosition.y + upDown;
						target.PositionList.Add( position );
					}
					else
					{
						int xSlice = flyweight.MaxWidth.Value / 2;
                    	if ( false == target.AttackerDirection )
					   		xSlice = -xSlice;

						position.X = (int)target.AttackerPosition.x + xSlice;
						position.Y = (int)target.AttackerPosition.y;
						target.PositionList.Add( position );
					}
				}
				
				// Back mirrors front: the sign flips for vertical up and for AttackerDirection
				// true, so front and back together give points on opposite sides.
				if( true == flyweight.DirectionBack.Value )
				{
					Logic.NFeature.NResult.Target.Position position;
					position = new Logic.NFeature.NResult.Target.Position();
					
					if( true == target.Vertical.use )
					{
						int upDown = flyweight.MaxWidth.Value / 2;
						if( true == target.Vertical.up )
							upDown = -upDown;
						
						position.X = (int)target.AttackerPosition.x;
						position.Y = (int)target.AttackerPosition.y + upDown;
						target.PositionList.Add( position );
					}
					else
					{
						int xSlice = flyweight.MaxWidth.Value / 2;
                    	if ( true == target.AttackerDirection )
					   		xSlice = -xSlice;
					
						position.X = (int)target.AttackerPosition.x + xSlice;
						position.Y = (int)target.AttackerPosition.y;
						target.PositionList.Add( position );
					}
				}
				
				return true;
			}
			
		    /// <summary>
		    /// Builds a box of the given size centered on center and rotated by angle degrees. Each
		    /// axis is an edge vector divided by its squared length, so a projection measures
		    /// position along that edge in edge lengths, with corner[0] at origin[i] and the far
		    /// edge at origin[i] + 1. Example: center (0, 0), width 4, height 2, angle 0 gives
		    /// axis[0] (0.25, 0), origin[0] -0.5, and corner[1] projecting to 0.5. Callers pass
		    /// arrays of 4, 2 and 2 elements.
		    /// </summary>
		    static void GetObbInfo(
				Vector2 center, float width, float height, float angle, 
				Vector2[] corner, Vector2[] axis, float[] origin )
		    {
				double pi = 3.1415926535;
				float radian = (float)(angle * pi / 180.0);
				
				Vector2 u;
				u.x = Mathf.Cos( radian ) * width / 2.0f;
				u.y = Mathf.Sin( radian ) * width / 2.0f;
				
				Vector2 v;
				v.x = -Mathf.Sin( radian ) * height / 2.0f;
				v.y = Mathf.Cos( radian ) * height / 2.0f;
				
				corner[0].x = center.x - u.x - v.x;
				corner[0].y = center.y - u.y - v.y;
		
				corner[1].x = center.x + u.x - v.x;
				corner[1].y = center.y + u.y - v.y;
		
				corner[2].x = center.x + u.x + v.x;
				corner[2].y = center.y + u.y + v.y;
		
				corner[3].x = center.x - u.x + v.x;
				corner[3].y = center.y - u.y + v.y;
				
				axis[0].x = corner[1].x - corner[0].x;
				axis[0].y = corner[1].y - corner[0].y;
		
				axis[1].x = corner[3].x - corner[0].x;
				axis[1].y = corner[3].y - corner[0].y;
				
				for( int i = 0; i < 2; ++i )
				{
					float t;
					t = axis[i].x * axis[i].x + axis[i].y * axis[i].y;
		
					axis[i].x /= t;
					axis[i].y /= t;
		
					origin[i] = corner[0].x * axis[i].x + corner[0].y * axis[i].y;
				}
		    }
		
		    /// <summary>
		    /// Separating-axis test on the from box's two axes only. Target corners are projected,
		    /// and the boxes are apart when that range ends before origin or starts after origin +
		    /// 1; callers run it both ways to cover all four axes.
		    /// </summary>
		    static bool ObbIntersection( Vector2[] fromCorner, Vector2[] fromAxis, float[] fromOrigin, Vector2[] targetCorner )
		    {
				for( int i = 0; i < 2; ++i )
				{
					float t;
					t = targetCorner[0].x * fromAxis[i].x + targetCorner[0].y * fromAxis[i].y;
		
					float min = t;
					float max = t;
		
					for( int j = 0; j < 4; ++j )
					{
						t = targetCorner[j].x * fromAxis[i].x + targetCorner[j].y * fromAxis[i].y;
		                
						if( t < min )
						{
							min = t;
						}
						else if( t > max )
						{
							max = t;
						}
					}
		
					if( min > 1 + fromOrigin[i] || max < fromOrigin[i] )
					{
						return false;
					}
				}
		        
				return true;
			}
		
		    /// <summary>
		    /// Builds the aim rectangle from MaxWidth, DownHeight and UpHeight around the attacker
		    /// and rotates it by AttackAnimAngle. It keeps living hostile Type 1 agents whose
		    /// rotated body box overlaps it and that lie on the facing side, then adds at most one.
		    /// It returns true even when the list stays empty.
		    /// </summary>
		    static bool TargetAim( ref Logic.NFeature.NResult.Target target, Flyweight flyweight )
			{
				_targetTree.Clear(); // 기존 찾은 타겟 재사용
			        
			    Vector2 attackerPos = target.AttackerPosition;
				
				float width = ((float)flyweight.MaxWidth.Value) / 2.0f;
				
				// 조준 사각 범위 값.
				Vector2[] corner = new Vector2[4];
				corner[0].x = attackerPos.x - width;
				corner[0].y = attackerPos.y - flyweight.DownHeight.Value;
		
				corner[1].x = attackerPos.x + width;
				corner[1].y = attackerPos.y - flyweight.DownHeight.Value;		
		
				corner[2].x = attackerPos.x + width;
				corner[2].y = attackerPos.y + flyweight.UpHeight.Value;
		
				corner[3].x = attackerPos.x - width;
				corner[3].y = attackerPos.y + flyweight.UpHeight.Value;
				
				// The center sits half the height above corner[0], so unequal heights shift it off
				// the attacker: DownHeight 20 and UpHeight 100 put it 40 above.
				float width2 = Mathf.Abs( corner[1].x - corner[0].x );
				float height2 = Mathf.Abs( corner[3].y - corner[0].y ); 
		        
				Vector2 center = new Vector2( corner[0].x + width2 / 2.0f, corner[0].y + height2 / 2.0f );
			    
				Vector2[] corner2 = new Vector2[ 4 ];
				Vector2[] axis = new Vector2[ 2 ];
				float[] origin = new float[ 2 ];
				
			    GetObbInfo(
					center, width2, height2, target.AttackAnimAngle,
					corner2, axis, origin );

                foreach( var item in Logic.NFeature.NAgent.Static.Container )
				{
					if( 0 == flyweight.MaxCount.Value ) // 최대 타겟 카운트만큼 다 찾았음
						break;
			    	
			        IAgent agent = item.Value;
					Logic.NFeature.NProperty.Actor actor = agent.Property.Actor;
					if( null == actor )
						continue;
					
					// 몬스터만...몬스터만...타겟팅합니다 돌파
                	if(  agent.Type != 1  )
						continue;
				        
				    // PC찾는 에러 뜨면 안되는디..
					NGameObject.NObject.NField.Agent fieldAgent = item.Value.Pair as NGameObject.NObject.NField.Agent;
					if( null == fieldAgent )
						continue;

					// 살아 있는 몬스터만 추가합니다.
					if( fieldAgent.ActionNew.IsDead )
						continue;
					
					if( true == fieldAgent.IsRegen )
						continue;
					
					// 적인지 확인합니다.
					if( Rule.IsEnemy( Entity.User, agent ) == false )
						continue;
						
					Vector3 targetPosition = fieldAgent.gameObject.transform.position;
			            	
                	float actorWidth = actor.Flyweight.Width;
                	float actorHeight = actor.Flyweight.Height;
					
					Vector2 targetCenter;
					targetCenter.x = targetPosition.x;
					targetCenter.y = targetPosition.y;
					
					Vector2[] targetCorner = new Vector2[ 4 ];
					Vector2[] targetAxis = new Vector2[ 2 ];
					float[] targetOrigin = new float[ 2 ];
					
					// Target boxes are centered on the transform position and rotated by the
					// attacker's aim angle, not their own.
					GetObbInfo( 
						targetCenter, actorWidth, actorHeight, target.AttackAnimAngle,
						targetCorner, targetAxis, targetOrigin );
						
					 // 캐릭터와 타겟 충돌 검사
					if( ObbIntersection( corner2, axis, origin, targetCorner ) == false )
						continue;
					
					// 타겟과 캐릭터 충돌 검사
					if( ObbIntersection( targetCorner, targetAxis, targetOrigin, corner2 ) == false		)
						continue;
						
				    // 방향이 다르다면, 타겟팅 하지 않는다.
				    bool direction;
				    // GetDirection compares the two x values, and a target on the side the
				    // attacker does not face is dropped.
				    NPhysics.NMatrix.Coordinate.GetDirection(
						(int) target.AttackerPosition.x, 
						(int) targetPosition.x, 
						out direction );
						
					if( target.AttackerDirection != direction )
						continue;
						
					// Distance stays 0 here because the selection below computes its own cost.
					_targetTree.Add( agent.Handle, new Target( agent, null, 0.0f ) );
				}
				
				// A later node replaces the current pick if it passes the grade rule and its cost
				// is not larger, so on equal cost the later one in map order wins.
				Target maxNode = null;
				int maxCost = 99999999;
				
				foreach( var item in _targetTree )
				{
					Target node = item.Value;
					
					NGameObject.NObject.NField.Agent fieldAgent = node.agent.Pair as NGameObject.NObject.NField.Agent;
					
					// Only Monster agents can be chosen, and other entries in the map are ignored.
					Monster monster = node.agent as Monster;
					if( null == monster )
						continue;
					
					Vector3 targetPosition = fieldAgent.gameObject.transform.position;
					
					int cost = 0;
					NPhysics.NMatrix.Coordinate.GetDistance(
						(int) target.AttackerPosition.x, (int) target.AttackerPosition.y, 
						(int) targetPosition.x, (int) targetPosition.y, out cost );
					
				    ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight fly = 
						monster.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
						
					if( null != maxNode )
					{
						Monster exist = maxNode.agent as Monster;
					    ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight max = exist.Property.Dummy.Flyweight.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
						// Once a Boss is picked, candidates of any other grade are skipped, and a
						// MiddleBoss candidate is skipped unless the pick is also MiddleBoss. For
						// other grade pairs only cost decides.
						if( ( "Boss" == max.Monster.Grade   ||
				              "MiddleBoss" == fly.Monster.Grade )       &&
				              	max.Monster.Grade != fly.Monster.Grade )
				        {
				            continue;
				        }
						
						if( maxCost < cost )
							continue;
					}
					
					maxNode = node;
					maxCost = cost;
				}
				
				if( null != maxNode )
				{
					Logic.NTable.NSubFlyweight.Actor.BinaryFlyweight.BinaryHitOffsetElement null_data = null;
					// The chosen agent is added with no hit box.
					target.AgentList.Add( new Logic.NFeature.NResult.Target.AgentInfo( maxNode.agent, null_data ) );
				}
				
				return true;
			}
		}
	}
}
