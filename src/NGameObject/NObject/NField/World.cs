/*
 * Loads and tears down one game world map. Open looks up the client and logic world table entries
 * for an index, starts the BGM and an asynchronous load of the map asset, and puts the field fade
 * into its loading state. When the asset arrives, LoadSuccess parents it, runs LoadComplete, and
 * raises the world-ready event once the screen fade-in finishes. LoadComplete builds collision,
 * map size and HUD objects, plus one portal and destination label for each place with an outgoing
 * warp, then calls the caller's callback. RefreshWarp re-evaluates those portals later. Close
 * releases everything and nulls the table entries so Open can run again.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField
{
    /// <summary>
    /// 게임 월드 객체
    /// </summary>
    public class World
    {
        #region Field
        private NBase.NObject.GameEntity uiEntity;
        /// <summary>
        /// Taken from the loaded map's children in LoadComplete and used there to find the ground
        /// height under each place. It is null before the first load and again after Close.
        /// </summary>
        private Terrain2DColliderSet colliderSet;
        /// <summary>
        /// 월드 플라이웨이트. 클라
        /// </summary>
        private ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight flyweight;
        /// <summary>
        /// 월드 플라이웨이트. 서버
        /// </summary>
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight flyweight2;

        #region Hud
        /// <summary>
        /// 다음 목적지 가이드 HUD
        /// </summary>
        public UIBase.NHud.NavigationGoal.LogicObject NavigationGoalHud;
        #endregion


        public NGameObject.NObject.NField.NHud.WarpGuide WarpGuide;
        private NBase.NObject.GameEntity _uiParentGameObject;
        private NGameObject.NResource.WorldResourceData worldData;
        private NBase.NObject.Resource.GameObject gameResource;
        private static NBase.NObject.Fader.OnFinishCallback ami;
        /// <summary>
        /// Filled from the map root's TileMapInfo width and height in LoadComplete, and stays (0,
        /// 0) until the world has loaded.
        /// </summary>
        private UnityEngine.Vector2 mapSize = new UnityEngine.Vector2();
        #endregion

        #region Property

        /// <summary>
        /// 맵 크기 프로퍼티
        /// </summary>
        public UnityEngine.Vector2 MapSize
        {
            get { return mapSize; }
        }

        /// <summary>
        /// 유니티 게임오브젝트. 맵 오브젝트
        /// </summary>
        public UnityEngine.GameObject GameObject
        {
            get
            {
                // Reads through the loaded resource handle, so it only works between the load in
                // Open and Close, which sets the handle to null.
                return this.gameResource.Value;
            }
        }

        /// <summary>
        /// 충돌 처리
        /// </summary>
        public Terrain2DColliderSet ColliderSet
        {
            get { return colliderSet; }
        }
        /// <summary>
        /// 월드 플라이웨이트 프로퍼티
        /// </summary>
        public ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight Flyweight
        {
            get
            {
                return flyweight;
            }
        }

        public NBase.NObject.GameEntity UiEntity
        {
            get { return uiEntity; }
        }
        #endregion
        #region Callback
        /// <summary>
        /// Set by Open and invoked once near the end of LoadComplete. By then the portals and the
        /// map name are in place, but screen effects and party automation have not run yet.
        /// </summary>
        public CallbackLoadComplete callbackLoadComplete = null;

        public delegate void CallbackLoadComplete();
        #endregion
        #region 워프 UI
        /// <summary>
        /// Close turns off each entry's language-change flag before clearing the list.
        /// </summary>
        public List<UIBase.NHud.WarpGoalPlace> listWarpHUD = new List<UIBase.NHud.WarpGoalPlace>();
        /// <summary>
        /// Holds one entry per place that has a matching client warp, in the order of the world's
        /// place list. RefreshWarp walks it, and Close releases and clears it.
        /// </summary>
        public List<NGameObject.NObject.NField.NHud.WarpGoalPlace> listWarpGoalPlace = new List<NGameObject.NObject.NField.NHud.WarpGoalPlace>();
        #endregion

        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public World(NBase.NObject.GameEntity parentGameObject, NBase.NObject.GameEntity uiParentGameObject)
        {
            // Only the UI parent is kept; LoadComplete later creates the UI entity under it.
            _uiParentGameObject = uiParentGameObject;
        }

        /// <summary>
        /// 월드를 연다.
        /// </summary>
        /// <param name="worldIndex">월드 아이템 플라이웨이트 인덱스</param>
        public void Open(CallbackLoadComplete callbackLoadComplete, ushort worldIndex)
        {
            this.callbackLoadComplete = callbackLoadComplete;
            // Each assert requires the previous world to have been closed first, because Close is
            // what sets these fields back to null.
            Swift.Infra.Trace.Assert(flyweight is null);
            flyweight = ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);
            Swift.Infra.Trace.Assert(flyweight2 is null);
            // Both tables are searched with the same index. The client entry supplies assets,
            // names and effects, and the logic entry supplies StarForce for the title.
            flyweight2 = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex);

            //BGM 재생
            NBase.NObject.Static.Instance.SceneSound.PlayBGM(flyweight.BgmAssetFlyweight);
            Swift.Infra.Trace.Assert(this.gameResource is null);
            // LoadSuccess runs when the asset is ready. The handle returned here is what
            // LoadComplete and Close read later.
            this.gameResource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(flyweight.AssetFlyweight, this, LoadSuccess);
            // The field fade enters its loading state here, and LoadSuccess calls its FadeIn once
            // the map exists.
            Static.Instance.Field.FadeEvent.ForceLoandingEnable = false;
            Static.Instance.Field.FadeEvent.Loading();
        }

        private void LoadSuccess(NBase.NObject.Resource.GameObject resource)
        {
            // The loaded map is attached under the scene window's entity before any of its
            // children are queried.
            resource.Value.transform.parent = NBase.NObject.Static.Instance.Scene.Window.Form.GameEntity.GameObject.transform;
            Static.Instance.Field.FadeEvent.FadeIn();
            LoadComplete();
            // The world-ready event is raised only after the fader finishes its fade-in, so
            // listeners run after LoadComplete has built everything.
            NBase.NObject.Static.Instance.Fader.FadeIn(null, () =>
            {
                Logic.NEvent.Static.GameWorld.OnWorldReady();
            });
        }

        /// <summary>
        /// 월드 로드가 완료되면 호출된다.
        /// </summary>
        private void LoadComplete()
        {
            // Physics map data is keyed by the same world index as the table entry.
            NPhysics.NMatrix.Static.Map.Load(this.flyweight.Index);
            UnityEngine.GameObject gameObject = null;
            gameObject = this.gameResource.Value;
            var meshRendererArray = gameObject.GetComponentsInChildren<UnityEngine.MeshRenderer>();

            foreach (var item in meshRendererArray)
            {
                // Renderers placed in front of z = 0 (negative z) move, together with all their
                // children, onto the World_Forward layer.
                if (item.gameObject.transform.position.z < 0)
                {
                    Layer.ChangeLayersRecursively(item.transform, Layer.World_Forward);
                }
            }
            // The map asset must carry a Terrain2DColliderSet among its children and a TileMapInfo
            // on its root. A 40 by 20 tile map gives MapSize (40, 20).
            this.colliderSet = gameObject.GetComponentInChildren<Terrain2DColliderSet>();
            TileMapInfo tileMapInfo=gameObject.GetComponent<TileMapInfo>();

            this.mapSize.x = tileMapInfo.m_Width;
            this.mapSize.y = tileMapInfo.m_Height;

            this.uiEntity = new NBase.NObject.GameEntity(_uiParentGameObject.GameObject.transform);//ui가 표시될 위치에 노드를 생성한다.

            uiEntity.GameObject.name = "UIEntityDummyObject";
            uiEntity.GameObject.transform.localScale = UnityEngine.Vector3.one;
            this.NavigationGoalHud = new UIBase.NHud.NavigationGoal.LogicObject("Fx/Static/UI/Navigation/NavigationGoal", Static.Instance.Field.Window.Form.UIEntity.GameObject);


            WarpGuide = new NGameObject.NObject.NField.NHud.WarpGuide();
            WarpGuide.Initialize(gameObject, Layer.Default);
            foreach (Logic.NTable.NFlyweight.NWorld.Place.Flyweight placeFlyweight in this.flyweight.Logic.PlaceList)
            {
                float y;
                int x = placeFlyweight.X.Value;
                int layerIndex = placeFlyweight.Terrain.Value;
                // The ground height for the place comes from the collider for its terrain layer at
                // its x, so the portal sits on that floor.
                this.colliderSet.GetColliderPointYOnPlayer(layerIndex, x, out y);

                Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warpFlyweight = null;
                ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight warpFlyweight2 = null;
                // Linear scan for the first warp whose source place code equals this place's code.
                // Entries of another type, or with no source place, are skipped.
                foreach (Swift.Infra.NFlyweight.AFlyweight warpSearch in Logic.NTable.NFlyweight.NWorld.Warp.Static.Instance.Container)
                {
                    warpFlyweight = warpSearch as Logic.NTable.NFlyweight.NWorld.Warp.Flyweight;
                    if (warpFlyweight == null)
                        continue;
                    if (warpFlyweight.FromPlace.Flyweight == null)
                        continue;
                    if (warpFlyweight.FromPlace.Flyweight.Code.Value.Equals(placeFlyweight.Code.Value) == false)
                        continue;

                    // Only the client-side pair is kept. If the pair is not a client warp,
                    // warpFlyweight2 stays null.
                    warpFlyweight2 = warpFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight;

                    break;
                }

                // Places with no matching warp, or whose match has no client pair, get no portal
                // and no label.
                if (warpFlyweight2 == null)
                    continue;

                NGameObject.NControl.Portal.LogicObject gateObject = new NGameObject.NControl.Portal.LogicObject(warpFlyweight2.ResourcePath.Value, this.gameResource.Value, warpFlyweight2, x, y);

                string toPlaceCode = warpFlyweight2.ToPlaceName.Value;

                string etcCode = string.Empty;
                // The label defaults to the warp's ToPlaceName code. When this check returns a
                // place, the code it writes to etcCode replaces that default.
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight place = NGameProcess.NField.NFunction.Portal.CheckPortalToPlaceANndGetName(warpFlyweight, out etcCode);
                if (place != null)
                {
                    toPlaceCode = etcCode;
                }

                string toPlaceCodeName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(toPlaceCode);

                NGameObject.NObject.NField.NHud.WarpGoalPlace warpGoalPlace = new NField.NHud.WarpGoalPlace();
                warpGoalPlace.GameObject.transform.parent = gameObject.transform;//월드에 배치한다.
                warpGoalPlace.GameObject.transform.localPosition = UnityEngine.Vector3.zero;
                // Table text stores line breaks as a backslash followed by n; these two characters
                // become real newlines here.
                toPlaceCodeName = toPlaceCodeName.Replace("\\n","\n");
                // The label colour is the bytes 0x19, 0x96, 0xEE divided by 255, about (0.10,
                // 0.59, 0.93). The label sits at the portal's x and y with z -50, in front of the
                // map.
                warpGoalPlace.Initialize(toPlaceCodeName, new UnityEngine.Color(0x19 / 255f, 0x96 / 255f, 0xEE / 255f), new UnityEngine.Vector3(x, y, -50));
                warpGoalPlace.PortalObject = gateObject;
                warpGoalPlace.Type = warpFlyweight2.Type;
                warpGoalPlace.Flyweight = warpFlyweight2.Logic;
                warpGoalPlace.ToPlaceCode = toPlaceCode;
                this.listWarpGoalPlace.Add(warpGoalPlace);

                // Only Portal and Portal_Red warps are checked. A portal whose condition exists
                // but is not met starts marked unusable, which is the same rule RefreshWarp
                // applies later.
                if (warpFlyweight2.Type == ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal || warpFlyweight2.Type == ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal_Red)
                {
                    bool isCondition = false;
                    if (NGameProcess.NField.NFunction.Portal.CanUsePortal(warpFlyweight2.Logic, out isCondition) == false && isCondition)
                    {
                        warpGoalPlace.UpdateWarpCondition(false);
                    }
                }
            }

            string worldTitle = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(this.flyweight.WorldName);
            string replaceWorldText = worldTitle;

            //마스터던전 표시
            if(flyweight2.StarForce.Count > 0)
            {
                // A world with StarForce entries gets a star prefix: three entries turn "Name"
                // into "<★3> Name".
                replaceWorldText = "<★" + flyweight2.StarForce.Count + "> " + worldTitle;
            }

            Static.Instance.Field.MainInterface.Control.MapName.SetText(replaceWorldText);

            if (flyweight.UseMapDiscription == true)
            {
                Static.Instance.Field.MainInterface.Control.MapDescriptor.PlayAnim(replaceWorldText);
            }

            // The caller's callback runs after the map, portals and title are ready, but before
            // screen effects and party automation.
            callbackLoadComplete();
            if (!string.IsNullOrEmpty(flyweight.ScreenFx))
            {
                NGameProcess.NField.NFunction.ScreenFx.Open(flyweight.ScreenFx);
            }


            if (flyweight.UseGrayFx == true)
            {
                NGameProcess.NField.NFunction.Camera.OnEnterPostFxGray(0f);
            }

            if (!string.IsNullOrEmpty(flyweight.MaskFxTexture))
            {
                NGameProcess.NField.NFunction.Camera.OnEnterPostFxMask(0f, flyweight.MaskFxTexture);
            }

            if (Logic.Static.Entity.User.Property.Player.AutoJoin)
            {
                NGameProcess.NField.NFunction.Party.CheckJoinPossibleParty(true);
                Logic.Static.Entity.User.Property.Player.AutoJoinBlock = false;
            }


            Logic.NFeature.Party logicParty = Logic.Static.Entity.User.Property.Player.Party;
            // Automatic recruiting starts only when the player has a party object with no leader
            // and auto-invite is on.
            if (logicParty != null && logicParty.Leader == null && Logic.Static.Entity.User.Property.Player.AutoInvite)
                NGameProcess.NField.NFunction.Party.AutomaticRecruit(true);
        }

        /// <summary>
        /// Re-evaluates each Portal or Portal_Red label whose warp index is not yet in the user's
        /// WarpTree, then refreshes its destination text. Labels whose warp is already in WarpTree
        /// are left untouched.
        /// </summary>
        public void RefreshWarp()
        {
            Logic.NFeature.NProperty.World world = Logic.Static.Entity.User.Property.World;
            for (int i = 0; i < this.listWarpGoalPlace.Count; ++i)
            {
                NGameObject.NObject.NField.NHud.WarpGoalPlace warpGoalPlace = this.listWarpGoalPlace[i];
                if (warpGoalPlace.Type != ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal && warpGoalPlace.Type != ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal_Red)
                    continue;

                bool exist = world.WarpTree.ContainsKey(warpGoalPlace.Flyweight.Index.Value);
                if (exist == true)
                    continue;


                Logic.NTable.NFlyweight.NWorld.Warp.Flyweight logic = warpGoalPlace.Flyweight;
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight placeFlyweight = logic.ToPlace.Flyweight;


                // CanUsePortal decides the outcome. If usable, the label shows the Portal
                // animation. If not usable and a condition is present, the label is blocked and
                // its text update is skipped. If not usable with no condition, the label stays
                // usable but shows Portal_Red.
                bool isCondition = false;
                if (NGameProcess.NField.NFunction.Portal.CanUsePortal(logic, out isCondition))
                {
                    warpGoalPlace.UpdateWarpCondition(true);
                    ClientLogic.Table.NFlyweight.NWorld.Warp.EType type = ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal;//포탈 워프
                    // The animation name is the enum value's text, produced by EnumParser from the
                    // type.
                    warpGoalPlace.PortalObject.PlayAnim(NBase.NObject.EnumParser<ClientLogic.Table.NFlyweight.NWorld.Warp.EType>.ToString((int)type, type));
                }
                else
                {
                    if (isCondition == true)
                    {
                        warpGoalPlace.UpdateWarpCondition(false);
                        continue;
                    }
                    else
                    {
                        warpGoalPlace.UpdateWarpCondition(true);
                        ClientLogic.Table.NFlyweight.NWorld.Warp.EType type = ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal_Red;
                        warpGoalPlace.PortalObject.PlayAnim(NBase.NObject.EnumParser<ClientLogic.Table.NFlyweight.NWorld.Warp.EType>.ToString((int)type, type));
                    }
                }


                string etcCode = string.Empty;
                // As in LoadComplete, a place found by this check replaces ToPlace, and the
                // etcCode it writes becomes the label text.
                Logic.NTable.NFlyweight.NWorld.Place.Flyweight checkplaceFlyweight = NGameProcess.NField.NFunction.Portal.CheckPortalToPlaceANndGetName(logic, out etcCode);
                if (checkplaceFlyweight != null)
                {
                    placeFlyweight = checkplaceFlyweight;
                }

                // Without a destination place there is nothing to relabel.
                if (placeFlyweight is null)
                    continue;

                // The text changes only when the check produced a code; otherwise the text set in
                // LoadComplete stays.
                if (etcCode != string.Empty)
                {
                    string toPlaceCodeName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(etcCode);
                    toPlaceCodeName = toPlaceCodeName.Replace("\\n", "\n");

                    warpGoalPlace.updateText(toPlaceCodeName);
                }
            }
        }
        /// <summary>
        /// 월드를 닫는다.
        /// </summary>
        public void Close()
        {
            worldData = null;

            // Flags are turned off before each list is cleared, because once cleared its entries
            // can no longer be reached.
            foreach (UIBase.NHud.WarpGoalPlace warpGoalPlace in this.listWarpHUD)
            {
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.OffChangeLanguageFlag(warpGoalPlace);
            }
            listWarpHUD.Clear();


            foreach (NGameObject.NObject.NField.NHud.WarpGoalPlace warpGoalPlace in this.listWarpGoalPlace)
            {
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.OffChangeLanguageFlag(warpGoalPlace);
            }
            listWarpGoalPlace.Clear();

            ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.OffChangeLanguageFlag(Static.Instance.Field.MainInterface.Control.MapName);

            NGameProcess.NField.NFunction.NResource.NHud.Resource.Clear();

            NBase.NObject.Static.Instance.SceneSound.PlayBGM(null);
            NGameProcess.NStatic.Keyboard.Close();//채팅 입력을 막는다.
            // The map asset is unloaded and its handle cleared, so the GameObject property must
            // not be read after Close.
            NBase.NProcess.NPerform.Resource.Unload(this.gameResource);
            this.gameResource = null;
            this.uiEntity.DestroyImmediate();

            if (NavigationGoalHud != null)
                UnityEngine.Object.Destroy(NavigationGoalHud.GameObject);

            Agent playerPC = Static.Instance.Field.PC;
            if (playerPC.NavigationArrow != null)
                UnityEngine.Object.Destroy(playerPC.NavigationArrow.GameObject);

            // Nulling both table entries lets the asserts in the next Open pass.
            this.flyweight = null;
            this.flyweight2 = null;
            this.colliderSet = null;
            NGameObject.NResource.Static.Instance.OriginalResourceTree.Clear();
            Static.Instance.Field.ChitChatManager.Clear();

            NGameProcess.NField.NFunction.ScreenFx.Close();

            NGameProcess.NField.NFunction.Camera.OnLeavePostFxAll(0f);
        }
        #endregion
    }
}
