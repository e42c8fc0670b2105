/*
 * Shows the expedition ranking popup. SetTab picks the damage or potion ordering and its heading,
 * SetEffectUpdate rebuilds one ranked character's set-item draw data, and the Clean methods tear
 * down what was built. Ranked creatures, their name tags and their draw data are all keyed by the
 * ranking number, so one key links a character model, its name plate and its set effects. Clean
 * empties every collection and label at once. The Remove methods drop a single ranking and do
 * nothing when that key is absent.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using NGameObject.NObject.NField.NHud;
	using UIBase.NComponent;
	using System.Collections.Generic;
	using static Logic.NConfig.UserView;
	using NGameObject.NObject;
	using NGameObject.NObject.NField.NEffect.NDummySetItemData;
	/// <summary>
	/// 협곡 랭킹 윈도우
	/// </summary>
	public class ExpeditionRankingPopup : IControl
	{
		/// <summary>
		/// Types of tab
		/// </summary>
		public enum ETab
		{
			/// <summary>딜량</summary>
	    	Damage,
			/// <summary>포션</summary>
			Potion
		}
		
		/// <summary>
		/// Backing field for eTab. It stays at Damage, the enum's default, until SetTab is first
		/// called.
		/// </summary>
		private ETab etab;
		public ETab eTab { get { return this.etab; } }
		
		#region SerializeField
		/// <summary>
		/// Party rank window tab
		/// </summary>
		public CUITab Tab;
		/// <summary>
		/// Party ranking list
		/// </summary>
		public CUIListNew RankingList;
		/// <summary>
		/// Ranking box
		/// </summary>
		public CUIText TextRankingSort; // 협곡 보상 정렬 기준 (딜량 / 포션)
		/// <summary>
		/// My Ranking box
		/// </summary>
		public CUIText TextMyRanking;
		/// <summary>
		/// My character name box
		/// </summary>
		public CUIText TextMyName;
		/// <summary>
		/// My value box
		/// </summary>
		public CUIText TextMyValue;
		/// <summary>
		/// Close Button
		/// </summary>
		public CUIButton BtnClose;
		/// <summary>
		/// Character's attached transformation list
		/// </summary>
		public List<Transform> AttachCharacterList;
        /// <summary>
        /// Background Attach Point
        /// </summary>
        public UIWidget AttachBackGround;
		#endregion
		
		/// <summary>
		/// List or tree for generated ranking characters
		/// </summary>
		public Dictionary<int, NGameObject.NObject.Creature> RankerCreatureTree = new Dictionary<int, NGameObject.NObject.Creature>();
		/// <summary>
		/// List or tree by ranking character's name tag
		/// </summary>
		public Dictionary<int, NGameObject.NObject.NField.NHud.NameTag> RankerNamePlateTree = new Dictionary<int, NGameObject.NObject.NField.NHud.NameTag>();

		public EzSpriteRoot.WINDING_ORDER Look = EzSpriteRoot.WINDING_ORDER.CW;
		public Vector2 PreviewScale = new Vector2( 1.5f, 1.5f ); //캐릭터 모습 크기
		
		/// <summary>
		/// Holds one DrawData per ranking number. SetEffectUpdate replaces the entry for a ranking
		/// rather than adding a second one.
		/// </summary>
		private DrawManager SetEffectDrawManager = new DrawManager(ControlType.ExpeditionRanking);
		
		public override void SetBackButton()
		{
			StackBackButton.Push( this.BtnClose );
		}
		
		public void Clean()
		{
			this.TextRankingSort.SetText(string.Empty );
			
			this.TextMyRanking.SetText(string.Empty );
			this.TextMyName.SetText(string.Empty );
			this.TextMyValue.SetText(string.Empty );
			
			// Each creature's GameObject is destroyed before the dictionary is cleared, because
			// clearing only drops the references and would leave the models in the scene.
			foreach( KeyValuePair<int, NGameObject.NObject.Creature> _elem in this.RankerCreatureTree )
			{
				UnityEngine.Object.Destroy( _elem.Value.GameObject );
			}
			this.RankerCreatureTree.Clear();
			
			foreach( KeyValuePair<int, NGameObject.NObject.NField.NHud.NameTag> _elem in this.RankerNamePlateTree )
			{
				_elem.Value.Terminate();
			}
			this.RankerNamePlateTree.Clear();
			
			// List rows are destroyed by index and the ListItem list is cleared afterwards, so the
			// loop never changes the list it walks.
			for ( int i = 0; i < this.RankingList.ListItem.Count; ++i )
			{
				UIBase.NComponent.NList.ListItem _item = this.RankingList.ListItem[i];
				UnityEngine.Object.Destroy( _item.Item.gameObject );
			}
			this.RankingList.ListItem.Clear();
		}
		
		public void CreatureTreeClean()
		{
			foreach( KeyValuePair<int, NGameObject.NObject.Creature> _elem in this.RankerCreatureTree )
			{
				UnityEngine.Object.Destroy( _elem.Value.GameObject );
			}
			this.RankerCreatureTree.Clear();
		}
		
		/// <summary>
		/// Removes one ranking's model. An unknown ranking is ignored rather than throwing.
		/// </summary>
		public void CreatureTreeRemove( int ranking )
		{
			Creature _creature = null;
			if ( true == this.RankerCreatureTree.TryGetValue(ranking, out _creature) )
			{
				UnityEngine.Object.Destroy( _creature.GameObject );
				this.RankerCreatureTree.Remove(ranking);
			}
		}
		
		public void NamePlateTreeClean()
		{
			foreach( KeyValuePair<int, NGameObject.NObject.NField.NHud.NameTag> pair in this.RankerNamePlateTree )
			{
				pair.Value.Terminate();
			}
			this.RankerNamePlateTree.Clear();
		}
		
		public void NamePlateTreeRemove( int ranking )
		{
			NameTag _tag = null;
			if ( true == this.RankerNamePlateTree.TryGetValue(ranking, out _tag) )
			{
				_tag.Terminate();
				this.RankerNamePlateTree.Remove(ranking);
			}
			
		}
		
		/// <summary>
		/// The enum value doubles as the tab index, so Damage selects tab 0 and Potion tab 1. The
		/// heading text is looked up by a language key for the chosen tab and stays empty for any
		/// other value.
		/// </summary>
		public void SetTab( ETab eTab )
		{
			this.etab = eTab;
			this.Tab.Change( (int)this.eTab );
			
			string message = string.Empty;
			if ( ETab.Damage == this.eTab )
			{	//딜량 순위표시
				message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "ExpeditionRankingPopup_Damage" );
			}
			else if ( ETab.Potion == this.eTab )
			{	//포션량 순위표시
				message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "ExpeditionRankingPopup_Potion" );
			}
			
			this.TextRankingSort.SetText( message );
		}

        public void SetEffectUpdate(int ranking, Creature creature, Info userView)
        {

            // Any earlier draw data for this ranking is removed first, so repeated calls for the
            // same rank leave one entry in the manager.
            DrawData _drawData = null;
            _drawData = SetEffectDrawManager.Search(ranking);
            
            if (null != _drawData)
            {
                SetEffectDrawManager.Remove(ranking);
            }

            _drawData = new DrawData();
            _drawData.Index = ranking;
            _drawData.Creature = creature;
            _drawData.CharacterRanderQueOrder = 2;
            _drawData.BackgroundSprite = AttachBackGround.gameObject.GetComponent<UISprite>();

            //start 세트효과 갱신
            List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> _suit_list = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
            // Builds the set tree from the user's worn suit ids. Ids with no item flyweight, and
            // items that are not equipment, are skipped; the rest go into _suit_list and into one
            // bundle per set they belong to. For example, if items A and B both list set S and B
            // also lists set T, the tree ends with S holding A and B and T holding only B.
            foreach (int _id in userView.suitView.suits)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight _flyweight =
                    Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(_id);

                if (null == _flyweight)
                {
                    continue;
                }

                if (true == _flyweight.Equip.Null)
                {
                    continue;
                }

                _suit_list.Add(_flyweight);

                List<Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight> _setItemList = _flyweight.Equip.SetItemsList;

                //세트 플라이웨이트들을 구했음 이걸로 트리에다 Insert해주자
                foreach (Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight _setItemFlyweight in _setItemList)
                {
                    //키에 대한 값(번들)이 있으면 찾아서 업데이트 해준다
                    bool _find = _drawData.SetItemsTree.ContainsKey(_setItemFlyweight);
                    if (true == _find)
                    {
                        //기존 번들 클래스에 Insert
                        _drawData.SetItemsTree[_setItemFlyweight].Insert(_flyweight);
                    }
                    else
                    {
                        //신규 번들 클래스 생성하여 Insert
                        Logic.NFeature.NProperty.Suit.ViewSetItemBundle _bundle = new Logic.NFeature.NProperty.Suit.ViewSetItemBundle();
                        _bundle.Insert(_flyweight);

                        _drawData.SetItemsTree.Add(_setItemFlyweight, _bundle);
                    }
                }

            }


            // Runs after the whole tree is built, so the sync sees every bundle together with the
            // full list of kept suit items. Only then is the finished draw data registered under
            // its ranking.
            Logic.NPerform.NLogic.NProcess.Suit.SyncViewSetItemsTree(_suit_list, _drawData.SetItemsTree);
            //end 세트효과 갱신
            SetEffectDrawManager.Insert(_drawData);
        }
	}
}
