/*
 * Builds and drives the field road map: it loads the road map and world map UI, creates point and
 * road objects for one world group from table data, colors each point by reachability and by the
 * player's location, and fills a navigation list with NPCs, monsters and star-force portals for a
 * chosen world. All state lives on the shared Field singleton's FieldMap: PointTree maps world
 * flyweights to points, RoadTree maps warps to roads, FocusGroup and FocusPoint record what is
 * open and selected, and Tab picks the strategy out of DicStrategy. LoadUI has to run first. It
 * hands LoadCompleteFieldMap to the loader, which starts the world map load with
 * LoadCompleteWorldMap. That method wires every handler and strategy and then calls Open,
 * ChangeTab and UpdateInfo. Open rebuilds the trees only when the world group changes; otherwise
 * it only refreshes point colors.
 */
namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// Static class with no fields of its own. Every method reads and writes
    /// NGameObject.NObject.Static.Instance.Field, so results depend on the order of calls rather
    /// than on any instance. Most members dereference field.FieldMap without a null check and so
    /// expect LoadUI to have stored it already.
    /// </summary>
    public static class RoadMap
    {
        //------------------------------------------------------------------------
        #region [..] 로드맵'맵을 불러 온 후 사용한 데이타를 다음 설정을 위해 초기화.

        /// <summary>
        /// 길찾기 : 로드맵'맵을 불러 온 후 사용한 데이타를 다음 설정을 위해 초기화.
        /// </summary>
        private static void Clear()
        {
            // PointTree and RoadTree are emptied together with the two visual containers. Tree
            // entries hold references to objects those containers created, so clearing only one
            // side would leave entries that point at removed objects. Inside this class, only Open
            // calls this, and only when the focused world group changes.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.FieldMap.PointTree.Clear();
            field.FieldMap.RoadTree.Clear();

            // LineContainer holds the road lines and PointContainer holds the point objects that
            // CreateRoad and CreatePoint added. Clearing both lets the next Create start from an
            // empty grid.
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;
            control.LineContainer.Clear();
            control.PointContainer.Clear();
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'선택한 이동'지점의 노드 정보만 갱신.

        /// <summary>
        /// 길찾기 : 로드맵'선택한 이동'지점의 노드 정보만 갱신.
        /// </summary>
        /// <param name="current">선택한 이동'지점</param>
        private static void UpdateLocation(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current)
        {
            // A null current leaves every point's type, the arrow and IsArrowCheck exactly as they
            // were.
            if (null == current)
                return;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;

            // The arrow is hidden and IsArrowCheck is reset before the loop. If no point matches
            // the player's location, both stay off. PartyMenuClose later reads IsArrowCheck to
            // decide whether to show the arrow again.
            UIBase.NComponent.CUIAnimation arrow = control.Arrow;
            arrow.gameObject.SetActive(false);
            field.FieldMap.IsArrowCheck = false;

            // Each point receives exactly one SetType call per pass. The matched location point is
            // handled first and skips the reachability coloring with continue; every other point
            // falls through to the grey, red, blue or yellow choice below.
            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in NGameObject.NObject.Static.Instance.Field.FieldMap.PointTree)
            {
                NGameObject.NControl.NFieldMap.Point pointObject = item.Value.PointObject;
                // The client-side table pair provides Town. isStar is taken from the logic-side
                // flyweight's star-force connection flag.
                ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight world = item.Value.WorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                bool town = world.Town;
                bool isStar = item.Value.WorldFlyweight.StarForce.IsConnectStarForce;

                // When current is a star-force world (Count greater than 0), the marker goes to
                // the point of its ConnectWorldCode rather than to current's own key. For example,
                // with Count 2 and connected world W, W's point turns StarForceFieldYellow and the
                // arrow moves onto it.
                if (current.StarForce.Count > 0)
                {
                    if (item.Key.Equals(current.StarForce.ConnectWorldCode))
                    {
                        pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.StarForceFieldYellow);
                        field.FieldMap.IsArrowCheck = true;

                        arrow.gameObject.SetActive(true);
                        // Plays the arrow animation and moves the arrow onto the point's local
                        // position, so it sits over the matched point in the same parent space.
                        arrow.Play(false);
                        arrow.transform.localPosition = pointObject.transform.localPosition;
                        // Skips the reachability coloring below so the location color is not
                        // overwritten.
                        continue;
                    }
                }
                else
                {
                    // Ordinary worlds match on the key itself. The twinkle variant marks the
                    // player's location, with priority star-force red, then town blue, then field
                    // yellow.
                    if (item.Key.Equals(current))
                    {
                        if (isStar)
                            pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.StarForceFieldRed);
                        else if (town)
                            pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.BlueTwinkle);
                        else
                            pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.YellowTwinkle);

                        // Records that the arrow is placed. PartyMenuClose uses this to bring the
                        // arrow back after the party menu hid it.
                        field.FieldMap.IsArrowCheck = true;

                        arrow.gameObject.SetActive(true);
                        arrow.Play(false);
                        arrow.transform.localPosition = pointObject.transform.localPosition;
                        continue;
                    }
                }

                // Every point that is not the player's location is colored by whether
                // Portal.CanUseAllPortalToPlace accepts it. An unreachable point turns grey even
                // if it is a town or is star-force connected.
                bool canPath = IsPossibleEnterWorld(item.Key);
                if (false == canPath)
                    pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.Grey);
                else
                {
                    // Reachable points follow the same priority as the location point, without
                    // twinkle: star-force red, then town blue, then yellow.
                    if (isStar)
                        pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.StarForceFieldRed);
                    else if (town)
                        pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.Blue);
                    else
                        pointObject.SetType(NGameObject.NControl.NFieldMap.Point.EType.Yellow);
                }
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'갈 수 있는지 체크.

        /// <summary>
        /// 길찾기 : 로드맵'갈 수 있는지 체크.
        /// </summary>
        /// <param name="world">이동할 지점</param>
        /// <returns>갈 수 있으면 true</returns>
        private static bool IsPossibleEnterWorld(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world)
        {
            // Thin wrapper, so that UpdateLocation's reachability test goes through one place.
            // PartyMenuClose calls Portal.CanUseAllPortalToPlace directly for the same decision.
            return Portal.CanUseAllPortalToPlace(world);
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 지점 객체 만들기.

        /// <summary>
        /// 길찾기 : 지점 객체 만들기.
        /// </summary>
        /// <param name="world">지점 객체가 가진 데이타</param>
        /// <returns>만들어진 객체</returns>
        private static NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point CreatePoint(ClientLogic.Table.NFlyweight.NWorld.WorldGroup.WorldElement world)
        {
            // Row and column are the grid cell for the point. They must fall within the grid that
            // Create set up with PointContainer.Initialize.
            int row = world.Point.Row.Value;
            int column = world.Point.Column.Value;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;
            NGameObject.NControl.NFieldMap.PointContainer container = control.PointContainer;
            // When the container returns no object, nothing is built and null is returned. Create
            // then skips the element, so it gets no touch handler and no PointTree entry.
            NGameObject.NControl.NFieldMap.Point pointObject = container.AddPoint(row, column);
            if (null == pointObject)
                return null;

            ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight worldData = world.World;
            ClientLogic.Table.NFlyweight.NLanguage.Language.Static languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;

            // The world's name code is resolved through the language table, and the label is set
            // once at creation. SetPointNameTag later rewrites the same label.
            string code = worldData.WorldName;
            string name = languageTable.GetMessage(code);
            pointObject.Name.SetText(name, false);

            // The Point pairs the logic-side world flyweight with the visual object. That
            // flyweight becomes the PointTree key in Create and the endpoint identity that roads
            // compare against.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current = worldData.Logic;
            NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point = new NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point(current, pointObject);
            return point;
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드 선 존재 유무 체크.

        /// <summary>
        /// 길찾기 : 로드 선 존재 유무 체크.
        /// </summary>
        /// <param name="warp">워프</param>
        /// <param name="road">로드 선</param>
        /// <returns>있으면 true</returns>
        private static bool IsExistsRoad(Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp, out NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road road)
        {
            // Resolves the two world endpoints of a warp and looks for a road already related to
            // that pair. This lets several warps share one road object and one drawn line.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Starts from the warp's source and target place worlds.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight one = warp.FromPlace.Flyweight.World;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight other = warp.ToPlace.Flyweight.World;
            //포탈
            Logic.NTable.NFlyweight.NWorld.Place.Flyweight portalPlace = Portal.CheckPortalToPlace(warp);
            // When a portal place is found for the warp, its world replaces the target. Create
            // applies the same override, so road endpoints and the lookup key agree.
            if( null != portalPlace )
            {
                other = portalPlace.World;
            }

            // Linear scan over every road built so far. The first road whose IsRelated accepts the
            // pair is returned; insertion order therefore decides which match wins.
            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.Warp.Flyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road> pair in field.FieldMap.RoadTree)
            {
                if (false == pair.Value.IsRelated(one, other))
                    continue;

                road = pair.Value;
                return true;
            }

            // The out parameter is null when nothing matched, so callers must check the return
            // value before using road.
            road = null;
            return false;
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'로드 선 만들기.

        /// <summary>
        /// 길찾기 : 로드맵'로드 선 만들기.
        /// </summary>
        /// <param name="from">선 시작 지점</param>
        /// <param name="to">선 끝점</param>
        /// <returns>만들어진 객체</returns>
        private static NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road CreateRoad(NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point from, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point to)
        {
            // Draws a line between the game objects of the two points. Both arguments must be
            // non-null, since their PointObject is dereferenced; Create passes only PointTree
            // entries.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;
            NGameObject.NControl.NFieldMap.LineContainer container = control.LineContainer;
            NGameObject.NControl.NFieldMap.Line lineObject = container.AddLine(from.PointObject.gameObject, to.PointObject.gameObject);

            // The Road records both world flyweights, which IsExistsRoad later compares through
            // IsRelated, together with the line that visualises it.
            NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road road = new NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road(from.WorldFlyweight, to.WorldFlyweight, lineObject);
            return road;
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'만들기.

        /// <summary>
        /// 길찾기 : 로드맵'만들기.
        /// </summary>
        /// <param name="group">지역</param>
        private static void Create(Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight group)
        {
            // Builds the whole road map for one group in three passes: the background texture, the
            // points (world elements, then gates), and finally the roads. Roads come last because
            // they look up their endpoints in PointTree.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;

            // The background texture is requested only when the group has a WorldGroupSet.
            // Otherwise control.Map.Resource keeps whatever it held before.
            if (null != group.WorldGroupSet)
            {
                ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight worldGroupSet = group.WorldGroupSet.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroupSet.Flyweight;
                // The load is asynchronous. LoadComplete applies the texture later by reading
                // control.Map.Resource, which is the handle stored here.
                control.Map.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(worldGroupSet.RoadMapTextureRef.Flyweight.AssetFlyweight, null, LoadComplete, null, 200u);
            }

            // The client table provides the grid bounds and both element lists. The grid is
            // initialized before any AddPoint call, so that row and column cells exist.
            ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight table = group.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight;
            NGameObject.NControl.NFieldMap.PointContainer container = control.PointContainer;
            container.Initialize(0, table.MaxRowGrid.Value, table.MaxColumnGrid.Value);

            #region 지점 구성.
            // World elements and gate elements go through identical steps into the same PointTree,
            // keyed by world flyweight. A gate is therefore a point like any other for touch
            // handling and road lookup.
            foreach (ClientLogic.Table.NFlyweight.NWorld.WorldGroup.WorldElement world in table.WorldElements)
            {
                //지점 객체를 만든다.
                NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point = CreatePoint(world);
                // Elements whose point could not be placed are dropped silently, so they receive
                // no handler and no tree entry.
                if (null == point)
                    continue;

                //터치 핸들러 설정.
                point.PointObject.Button.Handler = new NField.NHandler.NControl.NMapSetFieldMap.TouchPoint(point);

                //트리에 넣는다.
                field.FieldMap.PointTree.Add(point.WorldFlyweight, point);
            }
            #endregion

            #region 게이트 구성.
            // Second pass for gates, with the same handler and tree insertion as the world pass
            // above.
            foreach (ClientLogic.Table.NFlyweight.NWorld.WorldGroup.WorldElement gate in table.GateElements)
            {
                //지점 객체를 만든다.
                NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point = CreatePoint(gate);
                // A gate that could not be placed is skipped in the same way as a world element.
                if (null == point)
                    continue;

                //터치 핸들러 설정.
                point.PointObject.Button.Handler = new NField.NHandler.NControl.NMapSetFieldMap.TouchPoint(point);

                //트리에 넣는다.
                field.FieldMap.PointTree.Add(point.WorldFlyweight, point);
            }
            #endregion

            #region 이동 선 구성.
            // Roads are built only from worlds in the group's AutoMoveList, using each world's
            // warps. The source world is looked up with the PointTree indexer, so it must already
            // have a point from the passes above.
            foreach (Logic.NTable.NFlyweight.NWorld.WorldGroup.WorldElement autoMove in group.AutoMoveList)
            {
                // The auto-move entry's flyweight is the source world whose warps become roads.
                Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = autoMove.Flyweight;
                // The source point is fetched once per auto-move world and reused for every warp
                // it has.
                NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point fromPointObject = field.FieldMap.PointTree[world];

                foreach(Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in world.WarpList)
                {
                    // Destination resolution matches IsExistsRoad: the warp's target world,
                    // replaced by the portal place's world when one exists.
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld = warp.ToPlace.Flyweight.World;
                    //포탈
                    Logic.NTable.NFlyweight.NWorld.Place.Flyweight portalPlace = Portal.CheckPortalToPlace(warp);
                    if(null != portalPlace)
                    {
                        toWorld = portalPlace.World;
                    }

                    NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Road road;
                    // A road already related to the same pair of worlds is reused instead of
                    // drawing a second line.
                    bool exit = IsExistsRoad(warp, out road);

                    if (false == exit)
                    {
                        // A warp that leads back into its own world gets no road and no RoadTree
                        // entry.
                        if (world.Equals(toWorld))
                            continue;

                        // A destination outside this group has no point, so no road is drawn and
                        // the warp is not recorded.
                        if (false == field.FieldMap.PointTree.ContainsKey(toWorld))
                            continue;

                        // The indexer is safe to use here because ContainsKey was checked just
                        // above.
                        NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point toPointObject = field.FieldMap.PointTree[toWorld];
                        road = CreateRoad(fromPointObject, toPointObject);
                    }

                    // Every warp that reaches this line gets an entry, either with its new road or
                    // with the shared existing one. Several warps can therefore map to the same
                    // Road.
                    field.FieldMap.RoadTree.Add(warp, road);
                }
            }
            #endregion
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'로드 성공.

        /// <summary>
        /// 길찾기 : 로드맵'로드 성공.
        /// </summary>
        /// <param name="resource">리소스 객체</param>
        private static void LoadComplete(NBase.NObject.Resource.Texture resource)
        {
            // Completion callback for the texture request made in Create.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;
            // Takes the loaded value from control.Map.Resource rather than from the resource
            // argument.
            control.Map.SetTexture(control.Map.Resource.Value, true);
            // After the texture is applied, the map texture is given fixed dimensions of 760 by
            // 516.
            control.Map.Texture.SetDimensions(760, 516);
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'UI 로드 성공.

        /// <summary>
        /// 길찾기 : 로드맵'UI 로드 성공.
        /// </summary>
        /// <param name="objectControl">신규 객체</param>
        private static void LoadCompleteFieldMap(NGameObject.NObject.NField.NControl.FieldMap objectControl)
        {
            // The road map UI has loaded, so loading of the world map UI starts next. The rest of
            // the setup waits for the world map callback, because it wires controls on both maps.
            // field.WorldMap is assigned from the loader's return value.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.WorldMap = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.WorldMap>.Load(LoadCompleteWorldMap);
        }

        /// <summary>
        /// 길찾기 : 월드맵'UI 로드 성공.
        /// </summary>
        /// <param name="objectControl">신규 객체</param>
        private static void LoadCompleteWorldMap(NGameObject.NObject.NField.NControl.WorldMap objectControl)
        {
            // Runs once both UIs are loaded. It attaches every button handler and tab strategy for
            // the world map and the road map, sets the party tab text, then opens the road map on
            // the player's current world and selects the first tab.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Asserts that the object delivered to the callback is the one stored in
            // field.WorldMap by LoadCompleteFieldMap.
            Swift.Infra.Trace.Assert(objectControl == field.WorldMap);

            #region 버튼 처리기 설정.
            // 월드 맵
            field.WorldMap.Control.SelectChannelButton.Handler = new NHandler.NControl.NMapSetWorldMap.SelectChannel();
            // Each world map button gets a new handler instance from the NMapSetWorldMap handler
            // set.
            field.WorldMap.Control.CloseButton.Handler = new NHandler.NControl.NMapSetWorldMap.CloseButton();
            field.WorldMap.Control.WorldMapButton.Handler = new NHandler.NControl.NMapSetWorldMap.WorldMap();
            field.WorldMap.Control.RoadMapButton.Handler = new NHandler.NControl.NMapSetWorldMap.RoadMap();
            field.WorldMap.Control.LeftButton.Handler = new NHandler.NControl.NMapSetWorldMap.LeftButton();
            field.WorldMap.Control.RightButton.Handler = new NHandler.NControl.NMapSetWorldMap.RightButton();
            field.WorldMap.Control.LeftTab.SetHandler(new NHandler.NControl.NMapSetWorldMap.LeftTab());
            #endregion
            #region 탭바 전략 추가.
            // One strategy per world map tab. The road map registrations further down mirror these
            // tabs with NRoadMap strategies.
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.Detail, new NField.NFunction.NWorldMap.Detail());
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.AvailableQuest, new NField.NFunction.NWorldMap.AvailableQuest());
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.ProgressQuest, new NField.NFunction.NWorldMap.ProgressQuest());
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.CompleteQuest, new NField.NFunction.NWorldMap.CompleteQuest());
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.Party, new NField.NFunction.NWorldMap.Party());
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.Friend, new NField.NFunction.NWorldMap.Friend());
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.Guild, new NField.NFunction.NWorldMap.Guild());
            field.WorldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.WorldMap.ETab.StarForceField, new NField.NFunction.NWorldMap.StarForceField());
            #endregion
            #region 파티 여부 확인.
            // The tab text depends only on whether the player currently has a party. Null means no
            // party.
            Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;

            if (null == party)
            {
                field.WorldMap.Control.PartyTabText.SetNoPartyText();
            }
            else
            {
                field.WorldMap.Control.PartyTabText.SetPartyText();
            }
            #endregion

            #region 버튼 처리기 설정.
            // 로드 맵
            field.FieldMap.Control.SelectChannelButton.Handler = new NHandler.NControl.NMapSetFieldMap.SelectChannel();
            // Road map buttons get handlers from the NMapSetFieldMap set. The dummy auto-move
            // button's CUIButton component is looked up on its object before its handler is
            // assigned.
            field.FieldMap.Control.CloseButton.Handler = new NHandler.NControl.NMapSetFieldMap.Close();
            field.FieldMap.Control.WorldMapButton.Handler = new NHandler.NControl.NMapSetFieldMap.WorldMap();
            field.FieldMap.Control.RoadMapButton.Handler = new NHandler.NControl.NMapSetFieldMap.RoadMap();
            field.FieldMap.Control.AutoMoveButton.Handler = new NHandler.NControl.NMapSetFieldMap.AutoMove();
            field.FieldMap.Control.AutoMoveButtonDummy.GetComponent<UIBase.NComponent.CUIButton>().Handler = new NHandler.NControl.NMapSetFieldMap.AutoMoveDummy();
            field.FieldMap.Control.TeleportButton.Handler = new NHandler.NControl.NMapSetFieldMap.Teleport();
            field.FieldMap.Control.LeftTab.SetHandler(new NHandler.NControl.NMapSetFieldMap.LeftTab());
            #endregion
            #region 탭바 전략 추가.
            // ChangeTab and UpdateInfo index DicStrategy[tab] directly, so every tab they can
            // receive needs an entry registered here.
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail, new NField.NFunction.NRoadMap.Detail());
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.AvailableQuest, new NField.NFunction.NRoadMap.AvailableQuest());
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.ProgressQuest, new NField.NFunction.NRoadMap.ProgressQuest());
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.CompleteQuest, new NField.NFunction.NRoadMap.CompleteQuest());
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.Party, new NField.NFunction.NRoadMap.Party());
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.Friend, new NField.NFunction.NRoadMap.Friend());
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.Guild, new NField.NFunction.NRoadMap.Guild());
            field.FieldMap.DicStrategy.Add(NGameObject.NObject.NField.NControl.FieldMap.ETab.StarForceField, new NField.NFunction.NRoadMap.StarForceField());
            #endregion
            #region 파티 여부 확인
            // Re-reads the player's party for the road map's party tab text.
            Logic.NFeature.Party party1 = Logic.Static.Entity.User.Property.Player.Party;

            if (null == party1)
            {
                field.FieldMap.Control.PartyTabText.SetNoPartyText();
            }
            else
            {
                field.FieldMap.Control.PartyTabText.SetPartyText();
            }
            #endregion
            #region 파티 매칭 리스트 버튼 처리기 설정
            // Handlers for the party matching list popup's close, request and refresh buttons.
            field.FieldMap.Control.PartyListClose.Handler = new NHandler.NControl.NMapSetFieldMap.PartyListClose();
            field.FieldMap.Control.PartyRequest.Handler = new NHandler.NControl.NMapSetFieldMap.PartyRequest();
            field.FieldMap.Control.PartyRefresh.Handler = new NHandler.NControl.NMapSetFieldMap.PartyRefresh();
            #endregion

            // 작은 맵을 오픈 한다.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current = Logic.Static.Entity.User.Property.World.Flyweight;
            // Opens the road map on the group of the world the player is in. A null group is
            // handled inside Open.
            Open(current.WorldGroup, current);
            // The flag is cleared before switching tabs, so the Party tab is opened this way only
            // once per setting of the flag.
            if( Logic.Static.Entity.User.Property.Player.OpenPartyFind ) //[공지사항에서 파티 매칭인 경우.]
            {
                Logic.Static.Entity.User.Property.Player.OpenPartyFind = false;
                // ChangeTab is called before UpdateInfo, so the strategy used for the world info
                // is the one for the newly set tab.
                ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Party); //[맵 타입을 바꾼다.]
                UpdateInfo(NGameObject.NObject.NField.NControl.FieldMap.ETab.Party, current);
            }
            else
            {
                // The default path selects the Detail tab and fills its info for the player's
                // world.
                ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail); //[맵 타입을 바꾼다.]
                UpdateInfo(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail, current);
            }

            //지점들 태그 정보도 갱신.
            SetPointNameTag(true);

            //큰 맵의 노드 진행 표시 처리.
            NGameObject.NControl.FieldMap worldMapControl = field.FieldMap.Control;
            // The world map toggle is shown off and the road map toggle on, matching the map that
            // was just opened.
            worldMapControl.WorldMapButton.SetState(false,true);
            worldMapControl.RoadMapButton.SetState(true,true);            
        }

        /// <summary>
        /// 길찾기 : 로드맵'UI 로드 성공.
        /// </summary>
        private static void LoadCompleteWorldMap(UnityEngine.Object obj, NGameObject.NResource.IContext context)
        {
            // Overload for a raw loaded object and context. Field.LoadCompleteUI processes the
            // object first, then the typed overload runs on field.WorldMap, and finally the road
            // map control's font is set.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            
            // Must run before the typed overload, because that overload reads field.WorldMap and
            // asserts on it.
            field.LoadCompleteUI(obj, context);
            LoadCompleteWorldMap(field.WorldMap);

            //폰트 지정.
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;
            // Applies the common font setup to the road map control after all of its handlers are
            // wired.
            NField.NHandler.NControl.Common.SetFont(control);

        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'UI 로드.

        /// <summary>
        /// 길찾기 : 로드맵'UI 로드.
        /// </summary>
        /// <returns>성공 여부</returns>
        public static bool LoadUI()
        {
            // Returns false without loading when field.FieldMap is already set. The loader's
            // return value is stored at once, so a second call made while loading is still in
            // progress also returns false.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            //UI를 불러 온 상테라면 노open.
            if (null != field.FieldMap)
                return false;

            //로드맵'UI를 불러 온다.
            field.FieldMap = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FieldMap>.Load(LoadCompleteFieldMap);
            // True means only that a load was started. The map is opened later, through the
            // completion callbacks.
            return true;
        }

        /// <summary>
        /// 길찾기 : 로드맵'UI 로드.
        /// </summary>
        /// <param name="teleportItem"> 텔레포트 아이템 정보</param>
        /// <returns>성공 여부</returns>
        public static bool LoadUI(Logic.NFeature.Item teleportItem)
        {
            // Same as LoadUI, but it also records the teleport item on the new FieldMap.
            var field = NGameObject.NObject.Static.Instance.Field;

            //UI를 불러 온 상테라면 노open.
            if (null != field.FieldMap)
                return false;

            //로드맵'UI를 불러 온다.
            field.FieldMap = NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FieldMap>.Load(LoadCompleteFieldMap);
            // The item is set right after the load starts, on the object the loader returned. When
            // the UI was already loaded, the method returns false before this line and the item is
            // not stored.
            field.FieldMap.TeleportItem = teleportItem;
            return true;
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'맵을 연다.

        /// <summary>
        /// 길찾기 : 로드맵'맵을 연다.
        /// </summary>
        /// <param name="worldGroup">지역</param>
        public static void Open(Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight worldGroup, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current)
        {
            // A null group is accepted only when current is a star-force world. In that case the
            // group of its connected world is used; otherwise a system message is shown and
            // nothing opens. current must be non-null on this path.
            if( null == worldGroup )
            {
                if( 0 < current.StarForce.Count )
                {
                    worldGroup = current.StarForce.ConnectWorldCode.WorldGroup;
                }
                else
                {
                    NField.NFunction.NUI.SystemMessage.Notify("WorldMap_InexactlyRegion");
                    return;
                }
            }

            // Quest refresh flags are set every time the map opens, including the early return for
            // an unchanged group below.
            Quest.SetRefreshFlags();

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;

            //활성화.
            control.Enable(true);
            // The real auto-move button is hidden and its dummy shown until a point is selected.
            // PartyMenuClose swaps them according to reachability.
            control.AutoMoveButton.gameObject.SetActive(false);
            control.AutoMoveButtonDummy.SetActive(true);

            // The world info panel stays hidden until UpdateInfo activates it.
            control.WorldInfo.SetActive(false);

            //접속 채널 정보 갱신.
            string connectChannel = "[676767]현재채널은 [FF7505]CH.{0} [676767]입니다.";
            // The channel index fills the {0} placeholder. For example, index 3 shows CH.3 within
            // the colored message. RefreshChannel repeats this step.
            connectChannel = string.Format(connectChannel, Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex);
            control.ConnectingChannel.SetText(connectChannel, false);

            // Clears every goal mark. On the Party tab, SetPointGoal instead returns early and
            // redraws party group markers when the player has no party.
            SetPointGoal(null);

            //지역명을바꾼다.
            ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight table = worldGroup.pair as ClientLogic.Table.NFlyweight.NWorld.WorldGroup.Flyweight;
            // The region title is found through the language container by the table's Title code,
            // and its message text is shown.
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(table.Title.Value);
            string key = language.Msg.Value;
            control.WorldGroupName.SetText(key, false);

            //로드맵'NODE 초기화.
            Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight focus = field.FieldMap.FocusGroup;
            // Open with the same group: only point colors and the arrow are refreshed, and
            // FocusPoint is left unchanged. A different group: everything is cleared and rebuilt.
            // First open: FocusGroup is null, so there is nothing to clear.
            if (null != focus)
            {
                if (worldGroup != focus)
                    Clear();
                else
                {
                    // The early return keeps the existing points and roads, so Create's Add calls
                    // do not meet keys that are already present.
                    UpdateLocation(current);
                    return;
                }
            }
            
            //현재 지역을 기억해 둔다.
            field.FieldMap.FocusGroup = worldGroup;

            //로드맵'포인터, 선로드 생성.
            Create(worldGroup);
            //로드맵'선택한 이동'지점의 노드 정보만 갱신.
            UpdateLocation(current);

            // FocusPoint becomes the point for current. For a star-force world that is the
            // connected world's point, and it is null when GetPoint finds nothing.
            NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point;
            GetPoint(current, out point);
            field.FieldMap.FocusPoint = point;
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'맵을 닫는다.

        /// <summary>
        /// 길찾기 : 로드맵'맵을 닫는다.
        /// </summary>
        public static void Close()
        {
            // Only deactivates the control. The trees and FocusGroup stay, so reopening the same
            // group takes Open's early return path.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;

            //비활성화.
            control.Disable();
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'채널 정보 갱신.

        /// <summary>
        /// 길찾기 : 로드맵'채널 정보 갱신.
        /// </summary>
        public static void RefreshChannel()
        {
            // Returns without effect when the road map UI has not been loaded yet.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.FieldMap)
                return;

            //접속 채널 정보 갱신.
            string connectChannel = "[676767]현재채널은 [FF7505]CH.{0} [676767]입니다.";
            // Same formatting as in Open: the connected channel's index fills {0}.
            connectChannel = string.Format(connectChannel, Logic.Static.Entity.GameServer.ConnectedChannel.ChannelIndex);
            NGameObject.NControl.FieldMap control = field.FieldMap.Control;
            control.ConnectingChannel.SetText(connectChannel, false);
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'지점의 이름표 갱신.

        /// <summary>
        /// 길찾기 : 로드맵'지점의 이름표 갱신.
        /// </summary>
        /// <param name="active">보여 질 상태인가?</param>
        public static void SetPointNameTag(bool active)
        {
            // Every point's name label is rewritten from the language container and shown or
            // hidden according to active. LoadCompleteWorldMap passes true after opening.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in NGameObject.NObject.Static.Instance.Field.FieldMap.PointTree)
            {
                // The world's name code comes from the client-side table pair.
                ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight world = item.Value.WorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;

                //이름을 텍스트로 변환.
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(world.WorldName);
                // Message text from the language entry found by SearchCode, the same lookup Open
                // uses for the region title.
                string name = language.Msg.Value;
                item.Value.PointObject.Name.SetText(name, false);
                //태그 보이기 상태 갱신.
                item.Value.PointObject.Name.gameObject.SetActive(active);
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 모든 로드맵'포켓몬 표시 숨기기.

        /// <summary>
        /// 길찾기 : 모든 로드맵'포켓몬 표시 숨기기.
        /// </summary>
        public static void HidePointInfo()
        {
            // Hides the express icon on every point. ChangeTab calls this first, so icons from the
            // previous tab do not stay on screen.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in NGameObject.NObject.Static.Instance.Field.FieldMap.PointTree)
            {
                item.Value.PointObject.ExpressIcon.gameObject.SetActive(false);
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'포켓몬 표시 설정.

        /// <summary>
        /// 길찾기 : 로드맵'포켓몬 표시 설정.
        /// </summary>
        /// <param name="iconName">아이콘 명</param>
        public static void SetPointExpress(string iconName)
        {
            // Sets the same sprite name on the express icon of every point. The icons' active
            // state is not changed here.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in NGameObject.NObject.Static.Instance.Field.FieldMap.PointTree)
            {
                item.Value.PointObject.ExpressIcon.SetSprite(iconName, true);
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'목표 지점 설정.

        /// <summary>
        /// 길찾기 : 로드맵'목표 지점 설정.
        /// </summary>
        /// <param name="point">목표 지점</param>
        public static void SetPointGoal(NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point)
        {
            // On the Party tab, goal marks are left untouched. When the player has no party, the
            // party group markers are redrawn instead, and the method returns in both cases.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if( field.FieldMap.Tab == NGameObject.NObject.NField.NControl.FieldMap.ETab.Party )
            {
                Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;

                if (party == null)
                {                    
                    SetPointPartyGroup();
                }
                return;
            }

            // A null point turns off every goal mark. Otherwise only the entry equal to point,
            // compared with !=, keeps its mark on.
            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in NGameObject.NObject.Static.Instance.Field.FieldMap.PointTree)
            {
                if (null == point)
                {
                    item.Value.PointObject.GoalMark.gameObject.SetActive(false);
                    continue;
                }

                if (item.Value != point)
                {
                    item.Value.PointObject.GoalMark.gameObject.SetActive(false);
                }
                else
                {
                    item.Value.PointObject.GoalMark.gameObject.SetActive(true);
                }
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 지점 아이콘 정렬.

        /// <summary>
        /// 길찾기 : 지점 아이콘 정렬.
        /// </summary>
        public static void SortPointIcon()
        {
            // Each point object reorders its own icons. ChangeTab calls this last, after the
            // strategy has updated them.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in NGameObject.NObject.Static.Instance.Field.FieldMap.PointTree)
            {
                item.Value.PointObject.SortIcon();
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 지점 파티원겹침 현재 위치 표시.

        /// <summary>
        /// 길찾기 : 지점 파티원표시.
        /// </summary>
        public static void SetPointPartyGroup()
        {
            // Draws party group markers on every point. Each point shows its group count; a blue
            // marker sits on the reference point, which is FocusPoint when set and otherwise the
            // player's world. Other points show red when their count is positive and hide the
            // group display when it is zero.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // The player's world is the reference point when FocusPoint is null.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current = Logic.Static.Entity.User.Property.World.Flyweight;

            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in field.FieldMap.PointTree)
            {
                ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight world = item.Value.WorldFlyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;

                // Goal marks are hidden because group markers replace them on the Party tab.
                item.Value.PointObject.GoalMark.gameObject.SetActive(false);

                // Example, with FocusPoint null, the player in A, and counts A=0, B=2, C=0. A
                // shows 0 with blue. B shows 2 with red. C has its PartyGroup hidden.
                int cnt = GetPartyGroupCount(item.Value.WorldFlyweight, item.Value.WorldFlyweight.Index);

                // The group display and count text are set first, and both colored markers reset
                // to off, before the reference checks below decide what stays.
                item.Value.PointObject.PartyGroup.SetActive(true);
                item.Value.PointObject.GroupCount.SetText(cnt.ToString(), false);

                item.Value.PointObject.PartyGroupRed.gameObject.SetActive(false);
                item.Value.PointObject.PartyGroupBlue.gameObject.SetActive(false);

                // Blue marks the reference point, independent of its count.
                if( field.FieldMap.FocusPoint != null )
                {
                    if (item.Value.Equals(field.FieldMap.FocusPoint))
                    {
                        item.Value.PointObject.PartyGroupBlue.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (item.Key.Equals(current))
                    {
                        item.Value.PointObject.PartyGroupBlue.gameObject.SetActive(true);
                    }
                }

                // For a positive count, the reference point keeps blue only (continue); every
                // other point gets red.
                if( 0 < cnt )
                {
                    if (field.FieldMap.FocusPoint != null)
                    {
                        if (item.Value.Equals(field.FieldMap.FocusPoint))
                        {
                            continue;
                        }
                        else
                        {
                            item.Value.PointObject.PartyGroupRed.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (item.Key.Equals(current))
                        {
                            continue;
                        }
                        else
                        {
                            item.Value.PointObject.PartyGroupRed.gameObject.SetActive(true);
                        }
                    }   
                }
                else
                {
                    // For a zero count, the reference point keeps its display with 0 and blue; any
                    // other point hides its whole group display.
                    if (field.FieldMap.FocusPoint != null)
                    {
                        if (item.Value.Equals(field.FieldMap.FocusPoint))
                        {
                            continue;
                        }
                        else
                        {
                            item.Value.PointObject.PartyGroup.SetActive(false);
                        }
                    }
                    else
                    {

                        if (item.Key.Equals(current))
                        {
                            continue;
                        }
                        else
                        {
                            item.Value.PointObject.PartyGroup.SetActive(false);
                        }
                    }
                }
                
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 지점 파티원겹침 현재 위치 표시 감추기.

        /// <summary>
        /// 길찾기 : 지점 파티원 감추기.
        /// </summary>
        public static void DisablePointPartyGroup()
        {
            // Hides the party group display on every point. The red and blue markers inside it are
            // left as they are.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            
            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in field.FieldMap.PointTree)
            {
                item.Value.PointObject.PartyGroup.SetActive(false);
            }
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 로드맵'맵을 탭.

        /// <summary>
        /// 길찾기 : 로드맵'맵을 탭.
        /// </summary>
        /// <param name="tab">선택한 탭</param>
        public static void ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab tab)
        {
            //모든 로드맵'포켓몬 표시 숨기기.
            HidePointInfo();

            // Picking the tab that is already active toggles back to Detail. For example, with Tab
            // at Party and tab Party, the result is Detail.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if( field.FieldMap.Tab == tab )
            {
                tab = NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail;
            }

            // When leaving Party, Tab is updated before PartyMenuClose runs. PartyMenuClose calls
            // SetPointGoal, which returns early while Tab is still Party, so the new value lets it
            // restore goal marks.
            if (field.FieldMap.Tab == NGameObject.NObject.NField.NControl.FieldMap.ETab.Party)
            {
                field.FieldMap.Tab = tab;
                NField.NFunction.RoadMap.PartyMenuClose(); //파티 매칭 화면에서 다른 탭 화면으로 넘어 갈때 팝업 처리
            }

            // Tab is also set when leaving any tab other than Party.
            field.FieldMap.Tab = tab;

            int key = (int)tab;
            // The left tab control is switched by the enum's integer value.
            field.FieldMap.Control.LeftTab.Change(key);

            // The active strategy reacts to the tab change before the agent list is refreshed for
            // the focused point.
            field.FieldMap.DicStrategy[tab].TouchTab();

            // With no point focused, the agent list is not refreshed.
            if (field.FieldMap.FocusPoint != null)
            {
                RefreshAgentList(field.FieldMap.FocusPoint.WorldFlyweight);
            }

            //지점 아이콘을 정렬 한다.
            SortPointIcon();
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 지점을 얻는다.

        /// <summary>
        /// 길찾기 : 지점을 얻는다.
        /// </summary>
        /// <param name="world">지점과연관된 월드 객체</param>
        /// <param name="point">지점 객체</param>
        /// <returns>있을 시 true</returns>
        public static bool GetPoint(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world, out NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point)
        {
            // Looks up the point for a world. For a star-force world (Count greater than 0), the
            // lookup of its ConnectWorldCode replaces the first result, so only the connected
            // world decides both the out value and the return value.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // TryGetValue leaves point at null when the world is not found.
            bool isContain = field.FieldMap.PointTree.TryGetValue(world, out point);

            // Example: a star-force instance with Count 2 whose connected world has a point
            // returns that point and true, even though the instance itself is not a key.
            if( world.StarForce.Count > 0 )
            {
                isContain = field.FieldMap.PointTree.TryGetValue(world.StarForce.ConnectWorldCode, out point);
            }
            return isContain;
        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 탭 정보 갱신.

        /// <summary>
        /// 길찾기 : 탭 정보 갱신.
        /// </summary>
        /// <param name="tab">탭 정보</param>
        /// <param name="world">지점 객체</param>
        public static void UpdateInfo(NGameObject.NObject.NField.NControl.FieldMap.ETab tab, Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world)
        {
            // Fills the world info panel for a world: its name, a star or level line, and the
            // navigation list. The list comes from the tab strategy plus RefreshAgentList, and is
            // then sorted and its emptiness shown.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            //지역명
            ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight index = world.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
            // The displayed name comes from the language container entry for the client table's
            // WorldName.
            ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight key = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(index.WorldName);
            field.FieldMap.Control.WorldName.SetText(key.Msg.Value, false);

            //권장레벨
            if ( world.StarForce.IsConnectStarForce && Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count > 0  && world == Logic.Static.Entity.User.Property.World.Flyweight.StarForce.ConnectWorldCode)
            {
                // The player is in a star-force world and the requested world is its connected
                // world, so the player's star count is shown, for example <★3> for Count 3.
                field.FieldMap.Control.RequiredLevel.SetText("<★" + Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count + ">", false);
            }
            else if(world.StarForce.Count > 0)
            {
                // A star-force world that is requested directly shows its own count.
                field.FieldMap.Control.RequiredLevel.SetText("<★"+ world.StarForce.Count + ">", false);
            }
            else
            {
                // Any other world shows its required level, for example LV.  15 for level 15.
                string lv = world.RequiredLevel.ToString();
                field.FieldMap.Control.RequiredLevel.SetText("LV.  " + lv, false);
            }


            // The panel becomes visible here; Open hides it.
            field.FieldMap.Control.WorldInfo.SetActive(true);

            // The list is cleared before any rows are added. RefreshAgentList appends and does not
            // clear.
            field.FieldMap.Control.NavigationList.RemoveAll();

            NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point;
            // GetPoint redirects star-force worlds to their connected world's point.
            bool isContain = GetPoint(world, out point);

            // Without a point, the list stays empty, the empty notice shows, and neither the
            // strategy nor RefreshAgentList runs.
            if (false == isContain)
            {
                field.FieldMap.Control.NavigationListEmptySet.SetActive(true);
                return;
            }

            // The strategy of the given tab adds its rows first. RefreshAgentList then appends
            // rows for the point's world, which is the connected world in the star-force case.
            field.FieldMap.DicStrategy[tab].TouchPoint(point);

            RefreshAgentList(point.WorldFlyweight);

            //리스트의 항목을 정렬 한다.
            field.FieldMap.Control.NavigationList.Sort();
            // Resets the list's position after sorting.
            field.FieldMap.Control.NavigationList.ResetPosition();

            // RefreshAgentList already sets the empty notice. It is set again here from the final
            // row count after sorting.
            if (field.FieldMap.Control.NavigationList.Count == 0)
            {
                field.FieldMap.Control.NavigationListEmptySet.SetActive(true);
            }
            else
            {
                field.FieldMap.Control.NavigationListEmptySet.SetActive(false);
            }

        }

        #endregion
        //------------------------------------------------------------------------
        #region [..] 전략.월드 객체 안에 파티 그룹 NPC 및 관련 Agent 목록 갱신.

        /// <summary>
        /// 월드맵맵 전략 : 월드 객체 안에 파티 그룹 NPC 및 관련 Agent 목록 갱신.
        /// </summary>
        /// <param name="flyweight">월드 객체</param>
        private static void RefreshAgentListPartyGroup(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight flyweight)
        {
            // Variant for the Party tab without a party. Arrangements are grouped like
            // RefreshAgentList, but only regular monster groups become rows here.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Boss groups: language key, then level, then the first dummy seen at that level.
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>
                bossSaveDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>();

            // Regular monster groups use the same key layout.
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>
                mobSaveDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>();

            // NPCs are deduplicated by language key only.
            System.Collections.Generic.Dictionary<string, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>
                npcSaveDic = new System.Collections.Generic.Dictionary<string, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>();

            // Grouping example: three arrangements of one monster key at levels 10, 10 and 12 form
            // one group with entries for 10 and 12. The first dummy per level is kept, giving two
            // rows.
            foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight item in flyweight.ArrangeList)
            {
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = item.Dummy;
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight staticDummy = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                string language = staticDummy.Language;

                // The type is compared as a string. Types other than Monster and NPC are ignored.
                if ("Monster" == dummy.Type.Type)
                {
                    int level = dummy.Monster.Level;

                    //고유 몬스터인가?
                    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> infoList = mobSaveDic;
                    // The client table's grade decides between the boss and regular dictionaries.
                    if ("Boss" == staticDummy.Monster.Grade)
                        infoList = bossSaveDic;

                    //리스트에 이미 만들어진 그룹인가?
                    System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> saveInfo;
                    // An existing group gains a level only if that level is not present yet, so a
                    // repeated level keeps the earlier dummy.
                    bool isContain = infoList.TryGetValue(language, out saveInfo);
                    //이미 만들어진 그룹?
                    if (isContain)
                    {
                        Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight saveDummy;
                        //같은 레벨이 있는가?
                        if (false == saveInfo.TryGetValue(level, out saveDummy))
                        {
                            //같은 레벨이 없으니 등록.
                            saveInfo.Add(level, dummy);
                        }
                    }
                    else
                    {
                        //처음 등록.
                        System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> info = new System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>();
                        info.Add(level, dummy);
                        // A new key gets its own level dictionary seeded with this dummy.
                        infoList.Add(language, info);
                    }
                }
                else if ("NPC" == dummy.Type.Type)
                {
                    //이 NPC가 화면에 보여야하는가를 체크 한다.(확인되면 true)
                    bool check = Quest.CheckQuestNpcShow(dummy);
                    //보여야하지 않는 NPC
                    if (false == check)
                        continue;

                    //이미 등록 된 NPC?
                    Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcDummy;
                    // NPCs that passed the quest visibility check are kept once per language key.
                    bool isSame = npcSaveDic.TryGetValue(language, out npcDummy);
                    //이미 등록 된 NPC라면 생략.
                    if (isSame)
                        continue;

                    //리스트에 등록.
                    npcSaveDic.Add(language, dummy);
                }
                else
                {
                    //소환몹의 경우는 없음.
                }
            }
             
            #region 몬스터 항목 추가 (일반).
            // One row per distinct monster level, named from the group key through the language
            // table.
            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> item in mobSaveDic)
            {
                //이름을 텍스트화 한다.
                string index = item.Key;
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                string name = languageTable.GetMessage(index);

                foreach (System.Collections.Generic.KeyValuePair<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> levelItem in item.Value)
                {
                    //한 줄 추가.
                    UIBase.NObject.NList.UIListItem uiitem = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    // The row's select button gets a handler and its own item control as return
                    // key, so the handler can tell which row was chosen.
                    NGameObject.NControl.NFieldMap.NavigationListItem itemControl = uiitem.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    itemControl.SelectButton.Handler = new NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    itemControl.SelectButton.SetReturnKey(itemControl);

                    int level = levelItem.Key;
                    // Regular monster rows use SetMonsterType with level and name.
                    itemControl.SetMonsterType(level, name);
                }
            }
            #endregion

            //이미지 관련정보는 표그리고 보였으면 체크표시,표 앉으면 보이기
            if (field.FieldMap.Control.NavigationList.ListItem.Count != 0)
            {
                // The empty notice follows the list's item count, including rows the strategy
                // added earlier.
                field.FieldMap.Control.NavigationListEmptySet.SetActive(false);
            }
            else
            {
                field.FieldMap.Control.NavigationListEmptySet.SetActive(true);

            }
     
            // Sorts after all rows are added.
            field.FieldMap.Control.NavigationList.Sort();
        }


        /// <summary>
        /// Same monster grouping as RefreshAgentList, but without an NPC branch. RefreshAgentList
        /// calls it with the player's current world, the star-force instance, not with the map
        /// point's world.
        /// </summary>
        private static void RefreshAgentListStarForce(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight flyweight)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            

            // Boss and regular groups are kept apart as in the other variants; rows are produced
            // from the regular groups.
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>
                bossSaveDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>();

            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>
                mobSaveDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>();

            // Arrangements of the given world are scanned.
            foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight item in flyweight.ArrangeList)
            {
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = item.Dummy;
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight staticDummy = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                string language = staticDummy.Language;

                // Only Monster arrangements are grouped; everything else falls to the empty
                // branch.
                if ("Monster" == dummy.Type.Type)
                {
                    int level = dummy.Monster.Level;

                    //고유 몬스터인가?
                    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> infoList = mobSaveDic;
                    // The Boss grade selects the boss dictionary.
                    if ("Boss" == staticDummy.Monster.Grade)
                        infoList = bossSaveDic;

                    //리스트에 이미 만들어진 그룹인가?
                    System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> saveInfo;
                    // Same rule as elsewhere: one dummy per language key and level, with the first
                    // one kept.
                    bool isContain = infoList.TryGetValue(language, out saveInfo);
                    //이미 만들어진 그룹?
                    if (isContain)
                    {
                        Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight saveDummy;
                        //같은 레벨이 있는가?
                        if (false == saveInfo.TryGetValue(level, out saveDummy))
                        {
                            //같은 레벨이 없으니 등록.
                            saveInfo.Add(level, dummy);
                        }
                    }
                    else
                    {
                        //처음 등록.
                        System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> info = new System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>();
                        info.Add(level, dummy);
                        infoList.Add(language, info);
                    }
                }
                else
                {
                                     //소환몹의 경우는 없음.
                }
            }


            #region 몬스터 항목 추가 (일반).
            // One row per regular group level.
            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> item in mobSaveDic)
            {
                //이름을 텍스트화 한다.
                string index = item.Key;
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                string name = languageTable.GetMessage(index);

                foreach (System.Collections.Generic.KeyValuePair<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> levelItem in item.Value)
                {
                    //한 줄 추가.
                    UIBase.NObject.NList.UIListItem uiitem = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    // The return key is the row's own control, as in the other list builders.
                    NGameObject.NControl.NFieldMap.NavigationListItem itemControl = uiitem.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    itemControl.SelectButton.Handler = new NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    itemControl.SelectButton.SetReturnKey(itemControl);

                    int level = levelItem.Key;
                    // Star-force monster rows use SetStarForceMonsterType instead of
                    // SetMonsterType.
                    itemControl.SetStarForceMonsterType(level, name);
                }
            }
            #endregion

            //이미지 관련정보는 표그리고 보였으면 체크표시,표 앉으면 보이기
            if (field.FieldMap.Control.NavigationList.ListItem.Count != 0)
            {
                // The empty notice follows the final item count.
                field.FieldMap.Control.NavigationListEmptySet.SetActive(false);
            }
            else
            {
                field.FieldMap.Control.NavigationListEmptySet.SetActive(true);

            }

            // Sorts once the rows are added.
            field.FieldMap.Control.NavigationList.Sort();
        }

        /// <summary>
        /// 월드맵맵 전략 : 월드 객체 안에 NPC 및 관련 Agent 목록 갱신.
        /// </summary>
        /// <param name="flyweight">월드 객체</param>
        public static void RefreshAgentList(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight flyweight)
        {
            // Appends agent rows for a world to NavigationList without clearing it. UpdateInfo and
            // PartyGroupRefresh call RemoveAll first. It also chooses between three builders:
            // star-force, party group, or the full list.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;


            // When the player is in a star-force world and flyweight is its connected world, rows
            // come from the player's current world instead, and nothing else is added.
            if(flyweight.StarForce.IsConnectStarForce && Logic.Static.Entity.User.Property.World.Flyweight.StarForce.Count > 0 && flyweight == Logic.Static.Entity.User.Property.World.Flyweight.StarForce.ConnectWorldCode)
            {
                RefreshAgentListStarForce(Logic.Static.Entity.User.Property.World.Flyweight);
                return;
            }

            // On the Party tab without a party, the party group variant runs and both auto-move
            // buttons are hidden. With a party, the full list below is built.
            if (field.FieldMap.Tab == NGameObject.NObject.NField.NControl.FieldMap.ETab.Party)
            {
                Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
                
                if (party == null)
                {                    
                    RefreshAgentListPartyGroup(flyweight);
                    field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(false);
                    field.FieldMap.Control.AutoMoveButtonDummy.SetActive(false);
                    return;
                }
            }

            // The full list groups bosses, regular monsters and NPCs from the world's
            // arrangements, with the same keys and first-wins rules as the other variants.
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>
               bossSaveDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>();

            System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> 
                mobSaveDic = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>>();

            System.Collections.Generic.Dictionary<string, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> 
                npcSaveDic = new System.Collections.Generic.Dictionary<string, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>();

            // Every arrangement is scanned once. Rows are added only after grouping, so duplicates
            // collapse first.
            foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight item in flyweight.ArrangeList)
            {
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = item.Dummy;
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight staticDummy = dummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                string language = staticDummy.Language;

                // Monster arrangements are split by the grade found in the client table.
                if ("Monster" == dummy.Type.Type)
                {
                    int level = dummy.Monster.Level;

                    //고유 몬스터인가?
                    System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> infoList = mobSaveDic;
                    if ("Boss" == staticDummy.Monster.Grade)
                        infoList = bossSaveDic;

                    //리스트에 이미 만들어진 그룹인가?
                    System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> saveInfo;
                    // A level is added to an existing group only when it is missing.
                    bool isContain = infoList.TryGetValue(language, out saveInfo);
                    //이미 만들어진 그룹?
                    if (isContain)
                    {   
                        Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight saveDummy;
                        //같은 레벨이 있는가?
                        if (false == saveInfo.TryGetValue(level, out saveDummy))
                        {
                            //같은 레벨이 없으니 등록.
                            saveInfo.Add(level, dummy);                            
                        }
                    }
                    else
                    {
                        //처음 등록.
                        System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> info = new System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>();
                        info.Add(level, dummy);
                        infoList.Add(language, info);
                    }
                }
                else if ("NPC" == dummy.Type.Type)
                {
                    //이 NPC가 화면에 보여야하는가를 체크 한다.(확인되면 true)
                    bool check = Quest.CheckQuestNpcShow(dummy);
                    //보여야하지 않는 NPC
                    if (false == check)
                        continue;

                    //이미 등록 된 NPC?
                    Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcDummy;
                    // A visible NPC is recorded only once per language key.
                    bool isSame = npcSaveDic.TryGetValue(language, out npcDummy);
                    //이미 등록 된 NPC라면 생략.
                    if (isSame)
                        continue;

                    //리스트에 등록.
                    npcSaveDic.Add(language, dummy);
                }
                else
                {
                    //소환몹의 경우는 없음.
                }
            }

            #region NPC 항목 추가.
            // NPC rows come first. Entries whose dummy code contains SFpotal are skipped and get
            // no row.
            foreach (System.Collections.Generic.KeyValuePair<string, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> item in npcSaveDic)
            {
                //이름을 텍스트화 한다.
                if(item.Value.Code.IndexOf("SFpotal") != -1)
                {
                    continue;
                }

                string index = item.Key;
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                string name = languageTable.GetMessage(index);
                // The sub name comes from the client dummy's SubNameLanguage code, resolved
                // through the same language table.
                ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy = item.Value.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                string subIndex = dummy.SubNameLanguage;
                string subName = languageTable.GetMessage(subIndex);

                //한 줄 추가.
                UIBase.NObject.NList.UIListItem uiitem = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                NGameObject.NControl.NFieldMap.NavigationListItem itemControl = uiitem.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                itemControl.SelectButton.Handler = new NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                itemControl.SelectButton.SetReturnKey(itemControl);
                // The NPC row keeps the dummy itself as well as its name and sub name.
                itemControl.SetNpcType(name, subName, item.Value);

            }
            #endregion

            #region 몬스터 항목 추가 (고유).
            // Boss rows, one per distinct level of each boss group.
            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> item in bossSaveDic)
            {
                //이름을 텍스트화 한다.
                string index = item.Key;
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                string name = languageTable.GetMessage(index);

                foreach (System.Collections.Generic.KeyValuePair<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> levelItem in item.Value)
                {
                    //한 줄 추가.
                    UIBase.NObject.NList.UIListItem uiitem = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    NGameObject.NControl.NFieldMap.NavigationListItem itemControl = uiitem.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    itemControl.SelectButton.Handler = new NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    itemControl.SelectButton.SetReturnKey(itemControl);

                    int level = levelItem.Key;
                    // Boss rows use SetBossMonsterType.
                    itemControl.SetBossMonsterType(level, name);
                }
            }
            #endregion

            #region 몬스터 항목 추가 (일반).
            // Regular monster rows follow the bosses, one per distinct level.
            foreach (System.Collections.Generic.KeyValuePair<string, System.Collections.Generic.Dictionary<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight>> item in mobSaveDic)
            {
                //이름을 텍스트화 한다.
                string index = item.Key;
                ClientLogic.Table.NFlyweight.NLanguage.Language.Static languageTable = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
                string name = languageTable.GetMessage(index);

                foreach (System.Collections.Generic.KeyValuePair<int, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight> levelItem in item.Value)
                {
                    //한 줄 추가.
                    UIBase.NObject.NList.UIListItem uiitem = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    NGameObject.NControl.NFieldMap.NavigationListItem itemControl = uiitem.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    itemControl.SelectButton.Handler = new NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    itemControl.SelectButton.SetReturnKey(itemControl);

                    int level = levelItem.Key;
                    itemControl.SetMonsterType(level, name);
                }
            }
            #endregion

            #region 스타포스 타입 포탈.
            // Every warp of the world whose client pair has a positive StarForceCount adds a
            // portal row. The row carries the destination place name, the star count and the
            // warp's portal dummy code.
            foreach (Logic.NTable.NFlyweight.NWorld.Warp.Flyweight warp in flyweight.WarpList)
            {
                ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight starForcWarp = null;
                // The client warp table entry holds the star count and the destination name code.
                starForcWarp = warp.pair as ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight;

                if(starForcWarp.StarForceCount.Value > 0) //[StartForce 포탈]
                {
                                       
                    // The destination name is resolved from the ToPlaceName code.
                    string toName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(starForcWarp.ToPlaceName.Value);
                    int starCount = starForcWarp.StarForceCount.Value;

                    UIBase.NObject.NList.UIListItem uiitem = field.FieldMap.Control.NavigationList.Add(new UIBase.NComponent.NList.ListItem(), false);
                    NGameObject.NControl.NFieldMap.NavigationListItem itemControl = uiitem.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    itemControl.SelectButton.Handler = new NField.NHandler.NControl.NMapSetFieldMap.SelectNavigationItem();
                    itemControl.SelectButton.SetReturnKey(itemControl);
                    itemControl.SetStarForcePortalType(toName, starCount,warp.PortalDummyCode);
                }                   
            }
            #endregion

            //이미지 관련정보는 표그리고 보였으면 체크표시,표 앉으면 보이기
            if (field.FieldMap.Control.NavigationList.ListItem.Count != 0)
            {
                // The empty notice reflects every row added by the strategy and by this method.
                field.FieldMap.Control.NavigationListEmptySet.SetActive(false);
            }
            else
            {
                field.FieldMap.Control.NavigationListEmptySet.SetActive(true);

            }

            // The rows were added in the order NPC, boss, monster, portal; Sort then reorders
            // them.
            field.FieldMap.Control.NavigationList.Sort();
        }

        /// <summary>
        /// 월드맵맵 전략 : 찾은 그룹 팝업에 표시가 될 현재 맵 그룹원 수.
        /// </summary>
        /// <param name="flyweight">월드 객체</param>
        /// <param name="worldIndex">월드 객체 인덱스</param>
        /// <returns>넘어온 월드 객체에 그룹원 수</returns>
        public static int GetPartyGroupCount(Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight Flyweight, ushort worldIndex)
        {
            // Counts entries in the party group list for one world. It returns 0 unless the player
            // has no party and the group list has loaded.
            int groupCount = 0;

            Logic.NFeature.PartyGroup partyGroup = Logic.Static.Entity.PartyGroup;

            Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;

            if (null == party && partyGroup.LoadGroupSuccess)
            {
                // An entry counts when its world index equals worldIndex. Failing that, it counts
                // when the entry and the world are both star-force and their localized world names
                // are the same.
                foreach (Logic.NFeature.PartyGroup.GroupData data in partyGroup.GroupTree)
                {
                    if (data.worldIndex == worldIndex)
                    {
                        groupCount++;
                    }
                    else if(data.StarForceCheck && Flyweight.StarForce.IsConnectStarForce)
                    {
                        // Example: the map world has index 12 and is star-force connected. An
                        // entry at index 40 with StarForceCheck whose world name resolves to the
                        // same text counts, while one at an unknown index is skipped.
                        ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight other = ClientLogic.Table.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(data.worldIndex);
                        ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight one = Flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;

                        // A world index that is not in the table adds nothing.
                        if (null != other)
                        {
                            string oneName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(one.WorldName);
                            string otherName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(other.WorldName);

                            // The localized names are compared, not the indices.
                            if (oneName.Equals(otherName))
                            {
                                groupCount++;
                            }
                        }
                    }
                }
            }
            // Zero also covers the party and not-yet-loaded cases.
            return groupCount;
        }

        /// <summary>
        /// Opens the party matching menu for a player without a party: the no-party text is set,
        /// group markers are drawn, the arrow is hidden and the menu opens. With a party, the party
        /// text is set and the markers are hidden instead.
        /// </summary>
        public static void PartyMenuOpen()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;

            if (null == party)
            {
                field.FieldMap.Control.PartyTabText.SetNoPartyText();
                SetPointPartyGroup();
                field.FieldMap.Control.Arrow.gameObject.SetActive(false);
                field.FieldMap.Control.PartyMenuControl.open();
            }
            else
            {
                field.FieldMap.Control.PartyTabText.SetPartyText();
                DisablePointPartyGroup();
            }
        }

        /// <summary>
        /// Leaves party matching. It closes the popups, resets auto-move to the dummy, and restores
        /// the arrow, auto-move and goal mark for FocusPoint as they were before the menu. It ends
        /// by clearing red and blue markers on every point.
        /// </summary>
        public static void PartyMenuClose()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The player's world decides whether the focused point is the current location.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight current = Logic.Static.Entity.User.Property.World.Flyweight;
            DisablePointPartyGroup();
            field.FieldMap.Control.PartyMenuControl.close();
            field.FieldMap.Control.PartyListPopup.close();
            field.FieldMap.Control.PartyListPopupObject.SetActive(false);

            field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(false);
            field.FieldMap.Control.AutoMoveButtonDummy.SetActive(true);

            // With nothing focused, only the colored markers are cleared; the final loop below
            // clears them again.
            if( field.FieldMap.FocusPoint == null)
            {
                foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in field.FieldMap.PointTree)
                {
                    item.Value.PointObject.PartyGroupRed.gameObject.SetActive(false);
                    item.Value.PointObject.PartyGroupBlue.gameObject.SetActive(false);
                }
            }
            else
            {
                // IsArrowCheck from UpdateLocation tells whether the arrow had been placed.
                // PartyMenuOpen hid it, so it is shown again here.
                if (field.FieldMap.IsArrowCheck)
                {
                    foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in field.FieldMap.PointTree)
                    {
                        if (item.Value.Equals(field.FieldMap.FocusPoint))
                        {
                            field.FieldMap.Control.Arrow.gameObject.SetActive(true);
                            // The focused point is somewhere other than the player's world.
                            // Auto-move is offered only if the point is reachable, the dummy takes
                            // the opposite state, and the goal mark moves to the point.
                            if (field.FieldMap.FocusPoint.WorldFlyweight != current)
                            {
                                // The same reachability test that colors points in UpdateLocation.
                                bool activeAuto = (Portal.CanUseAllPortalToPlace(field.FieldMap.FocusPoint.WorldFlyweight)) ? true : false;
                                field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(activeAuto);
                                field.FieldMap.Control.AutoMoveButtonDummy.SetActive(!activeAuto);

                                // ChangeTab sets Tab before calling this method, so SetPointGoal
                                // does not take its Party early return and can draw the mark.
                                SetPointGoal(field.FieldMap.FocusPoint);
                            }
                            else
                            {
                                // Focus on the player's own world: no auto-move and no goal mark.
                                field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(false);
                                field.FieldMap.Control.AutoMoveButtonDummy.SetActive(true);

                                SetPointGoal(null);
                            }
                            // Only the one focused entry is handled.
                            break;
                        }
                    }
                }
                else
                {
                    // Without an arrow placed, only the auto-move buttons are restored, by the
                    // same reachability rule. Goal marks are not touched.
                    foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in field.FieldMap.PointTree)
                    {
                        if (item.Value.Equals(field.FieldMap.FocusPoint))
                        {
                            if (field.FieldMap.FocusPoint.WorldFlyweight != current)
                            {
                                bool activeAuto = (Portal.CanUseAllPortalToPlace(field.FieldMap.FocusPoint.WorldFlyweight)) ? true : false;
                                field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(activeAuto);
                                field.FieldMap.Control.AutoMoveButtonDummy.SetActive(!activeAuto);
                            }
                            else
                            {
                                field.FieldMap.Control.AutoMoveButton.gameObject.SetActive(false);
                                field.FieldMap.Control.AutoMoveButtonDummy.SetActive(true);
                            }

                            break;
                        }
                    }
                }
            }

            // Red and blue markers are cleared on every point whichever branch ran above.
            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point> item in field.FieldMap.PointTree)
            {
                item.Value.PointObject.PartyGroupRed.gameObject.SetActive(false);
                item.Value.PointObject.PartyGroupBlue.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// Closes only the party list popup and deactivates its object. The party menu and markers
        /// are left as they are.
        /// </summary>
        public static void PartyListClose()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.FieldMap.Control.PartyListPopup.close();
            field.FieldMap.Control.PartyListPopupObject.SetActive(false);
        }

        public static void PartyGroupRefresh()
        {
            // Rebuilds the Party tab view after the party group data changes. It runs only on the
            // Party tab and only when the player has no party.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.FieldMap.Tab == NGameObject.NObject.NField.NControl.FieldMap.ETab.Party)
            {                
                Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;

                if (party == null)
                {
                    // With a focused point, the navigation list is rebuilt for it. Without one,
                    // only the markers are redrawn.
                    if (field.FieldMap.FocusPoint != null)
                    {
                        field.FieldMap.Control.NavigationList.RemoveAll();
                        // The active tab's strategy, Party here, adds its rows for the focused
                        // point after the list was emptied.
                        field.FieldMap.DicStrategy[field.FieldMap.Tab].TouchPoint(field.FieldMap.FocusPoint);
                        // The star-force selection state on FieldMap is reset to no star-force and
                        // an empty portal name.
                        field.FieldMap.IsStarForce = false;                        
                        field.FieldMap.StarForcePortalName = string.Empty;

                        // The notice and ordering are settled after the strategy's rows and before
                        // RefreshAgentList appends more.
                        if (field.FieldMap.Control.NavigationList.ListItem.Count != 0)
                        {
                            field.FieldMap.Control.NavigationListEmptySet.SetActive(false);
                        }
                        else
                        {
                            field.FieldMap.Control.NavigationListEmptySet.SetActive(true);
                        }
                        field.FieldMap.Control.NavigationList.Sort();
                        field.FieldMap.Control.NavigationList.ResetPosition();

                        // On the Party tab without a party, this goes to the party group variant
                        // unless the star-force case applies; either way it updates the empty
                        // notice and sorts again.
                        RefreshAgentList(field.FieldMap.FocusPoint.WorldFlyweight);                        
                    }
                    // Markers are redrawn whether or not a point is focused.
                    SetPointPartyGroup();
                }
            }
        }

        public static void PartyJoinUpdate()
        {
            // Reacts to joining or leaving a party. It returns without effect when the road map UI
            // is not loaded, and otherwise updates the party tab text.
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.Party party = Logic.Static.Entity.User.Property.Player.Party;
            if (field.FieldMap != null)
            {
                if (party == null)
                {
                    field.FieldMap.Control.PartyTabText.SetNoPartyText();
                }

                else
                {
                    field.FieldMap.Control.PartyTabText.SetPartyText();
                }

                // If the road map is on the Party tab, the list is cleared, the empty notice
                // shown, and the view moved to Detail.
                if (field.FieldMap.Tab == NGameObject.NObject.NField.NControl.FieldMap.ETab.Party)
                {
                    field.FieldMap.Control.NavigationList.RemoveAll();
                    field.FieldMap.Control.NavigationListEmptySet.SetActive(true);
                    // Tab is Party and the new tab is Detail, so ChangeTab leaves Party and runs
                    // PartyMenuClose.
                    NField.NFunction.RoadMap.ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail);
                }
            }
        }
        #endregion
        //------------------------------------------------------------------------
    }
}
