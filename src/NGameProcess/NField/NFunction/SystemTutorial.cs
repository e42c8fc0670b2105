/*
 * All tutorial state lives in Field.SystemTutorial: the subjects keyed by their subject text, the
 * waypoints bound to buttons and their groups, and ActiveSubject. Prepare builds this state the
 * first time any entry needs it. A confirmed waypoint calls ConfirmEntryPoint, which marks the
 * subject active with no page and opens the content. OpenControl then calls StartSystemTutorial,
 * which asks the server. OnStart unbinds the subject's waypoints and calls BuildPage for the first
 * page. BuildPage runs the page's entry command, then draws the page, loading the UI first when
 * needed. CompleteActiveSubject drops the subject from the table and closes the UI.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using ESubject = ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight.ESubject;
    using PageFlyweight = ClientLogic.Table.NFlyweight.NTutorial.SystemTutorialPage.Flyweight;
    using TutorialObject = NGameObject.NObject.NField.SystemTutorial;

    /// <summary>
    /// The system tutorials of the field's contents. Each subject of the table waits until the
    /// player reaches its level; the buttons of its content then carry a waypoint that asks to
    /// start it (SystemTutorialEntryPopup). A subject with a start condition starts when its
    /// content's control opens and the condition holds. A running subject shows its pages on the
    /// tutorial UI (Field.SystemTutorialUI) one after another; the last one completes it.
    /// </summary>
    public static class SystemTutorial
    {
        // The subjects and their host object, set up the first time the field needs them.
        private static TutorialObject Prepare()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            TutorialObject systemTutorial = field.SystemTutorial;
            // The host GameObject marks that setup has been done, so the subject table is filled
            // only once for each Field object.
            if (null != systemTutorial.GameObject)
                return systemTutorial;

            systemTutorial.GameObject = new UnityEngine.GameObject("SystemTutorial");
            // The host is parented to the field window's form, so Unity destroys it along with
            // that form.
            systemTutorial.GameObject.transform.parent = field.Window.Form.GameEntity.GameObject.transform;
            systemTutorial.MonoBehaviour = systemTutorial.GameObject.AddComponent<UnityEngine.MonoBehaviour>();

            var effects = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer;
            // Effects are found by their configured index. A missing one stays null, and
            // LoadEffect then loads nothing, because GetEffectVisualAsset returns null for it.
            systemTutorial.ClearEffectFlyweight = effects.SearchIndex(Logic.NConfig.Static.NLogic.SystemTutorial.ClearEffect);
            systemTutorial.ActiveEffectFlyweight = effects.SearchIndex(Logic.NConfig.Static.NLogic.SystemTutorial.ActiveEffect);
            systemTutorial.ActiveEffectLoopFlyweight = effects.SearchIndex(Logic.NConfig.Static.NLogic.SystemTutorial.ActiveEffectLoop);

            foreach (ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Flyweight flyweight in ClientLogic.Table.NFlyweight.NTutorial.SystemTutorial.Static.Instance.Container)
            {
                // Discarded rows and rows without a first page are skipped. When two rows share a
                // subject text, the first one kept wins.
                if (flyweight.Discard || null == flyweight.FirstPage || systemTutorial.SubjectTree.ContainsKey(flyweight.Subject.Value))
                    continue;

                TutorialObject.Subject subject = new TutorialObject.Subject(flyweight);
                // Subjects that have no case in StartCondition get null and start as soon as their
                // control opens.
                subject.StartCondition = StartCondition(flyweight.eSubject);
                systemTutorial.SubjectTree.Add(flyweight.Subject.Value, subject);
            }
            return systemTutorial;
        }

        // The contents that can only be taught with their window open.
        private static TutorialObject.Subject.IStartCondition StartCondition(ESubject subject)
        {
            switch (subject)
            {
                case ESubject.MiniDungeon: return new NSystemTutorial.NStartCondition.MiniDungeon();
                case ESubject.NetPyramid: return new NSystemTutorial.NStartCondition.NetPyramid();
                case ESubject.QuestDungeon: return new NSystemTutorial.NStartCondition.QuestDungeon();
                case ESubject.MulungDojo: return new NSystemTutorial.NStartCondition.MulungDojo();
                case ESubject.EliteDungeon: return new NSystemTutorial.NStartCondition.EliteDungeon();
                case ESubject.Expedition: return new NSystemTutorial.NStartCondition.Expedition();
                case ESubject.DailyDungeon: return new NSystemTutorial.NStartCondition.DailyDungeon();
            }
            return null;
        }

        // The subject still to be taught, once the player has its level.
        private static TutorialObject.Subject Available(ESubject eSubject)
        {
            TutorialObject.Subject subject;
            // The table is keyed by each row's subject text, so that text must equal the enum name
            // for the lookup to succeed. A completed subject has been removed, so it is never
            // found.
            if (false == Prepare().SubjectTree.TryGetValue(eSubject.ToString(), out subject))
                return null;
            int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // For example, with a required level of 20, a player at level 19 gets null and a
            // player at level 20 gets the subject.
            return (subject.Flyweight.Condition.Level.Value <= level) ? subject : null;
        }

        /// <summary>
        /// The content's button asks to start its subject while the subject is still to be
        /// taught: its own handler waits until the player answers.
        /// </summary>
        public static void BindWaypoint(ESubject eSubject, UIBase.NComponent.CUIButton button, bool entryPoint, bool useStartEffect, UnityEngine.GameObject groupObject, int renderQueueOffset, int positionOffsetX, int positionOffsetY, UnityEngine.GameObject checkSp, UnityEngine.GameObject checkEp)
        {
            TutorialObject.Subject subject = Available(eSubject);
            if (null == subject || null == button)
                return;

            TutorialObject systemTutorial = Prepare();
            // A button is bound only once. A later call for the same button returns, even when it
            // is for another subject.
            foreach (TutorialObject.Waypoint bound in systemTutorial.WaypointTree.Keys)
            {
                if (bound.Button == button)
                    return;
            }

            TutorialObject.Waypoint waypoint = new TutorialObject.Waypoint(subject, button, entryPoint, useStartEffect, checkSp, checkEp);
            // The effect is set up on the button's own object and layer, at scale one, with the
            // given render queue and position offsets.
            waypoint.ActiveEffect.Init(button.gameObject, button.gameObject.layer, UnityEngine.Vector3.one, renderQueueOffset, positionOffsetX, positionOffsetY);
            if (null != groupObject)
            {
                TutorialObject.WaypointGroup group = null;
                // The group for the same game object is found by a linear search. ActiveCount
                // counts its bound waypoints; it rises here and falls in Unbind.
                foreach (TutorialObject.WaypointGroup each in systemTutorial.WaypointGroupTree.Keys)
                {
                    if (each.Object == groupObject)
                        group = each;
                }
                if (null == group)
                {
                    group = new TutorialObject.WaypointGroup(groupObject);
                    systemTutorial.WaypointGroupTree.Add(group, group);
                }
                waypoint.Group = group;
                group.WaypointTree.Add(waypoint, waypoint);
                ++group.ActiveCount;
            }
            systemTutorial.WaypointTree.Add(waypoint, waypoint);

            if (entryPoint)
            {
                // An entry point's button runs the EntryPoint handler, with the waypoint as its
                // return key, until Unbind restores the saved handler and key.
                waypoint.OriginalHandler = button.Handler;
                waypoint.OriginalReturnKey = button.Key;
                button.Handler = new NHandler.NControl.NSystemTutorialUI.EntryPoint();
                button.SetReturnKey(waypoint);
            }

            // The start effect plays on request; otherwise the looping effect is used.
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effect = useStartEffect ? systemTutorial.ActiveEffectFlyweight : systemTutorial.ActiveEffectLoopFlyweight;
            LoadEffect(waypoint.ActiveEffect, effect);
            // The indexer overwrites any earlier waypoint recorded for this button.
            systemTutorial.WaypointEffectTree[button] = waypoint;
        }

        // The waypoint effect shows at its button's offset, on the button's layer.
        private static void LoadEffect(TutorialObject.ActiveEffect activeEffect, ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effect)
        {
            NBase.NObject.NFlyweight.Asset asset = GetEffectVisualAsset(effect);
            if (null == asset)
                return;

            activeEffect.Flyweight = asset;
            // The ActiveEffect is passed as the pair, so the completion can find where the effect
            // belongs.
            activeEffect.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(asset, activeEffect, LoadCompleteEffect);
        }

        private static void LoadCompleteEffect(NBase.NObject.Resource.GameObject resource)
        {
            TutorialObject.ActiveEffect activeEffect = resource.Pair as TutorialObject.ActiveEffect;
            // A finished load is ignored when its pair is not an ActiveEffect, when a newer
            // resource has replaced it, or when there is no parent to attach it to.
            if (null == activeEffect || resource != activeEffect.Resource || null == activeEffect.Parent)
                return;

            UnityEngine.GameObject effectObject = resource.Value;
            effectObject.transform.parent = activeEffect.Parent.transform;
            effectObject.transform.localPosition = new UnityEngine.Vector3(activeEffect.PositionOffset.x, activeEffect.PositionOffset.y, 0f);
            effectObject.transform.localScale = activeEffect.Scale;
            effectObject.layer = activeEffect.Layer;
        }

        // The button gets back its own handler and key.
        private static void Unbind(TutorialObject systemTutorial, TutorialObject.Waypoint waypoint)
        {
            waypoint.ActiveEffect.ClearResource();
            // Only entry points had their handler replaced, so only they get it back.
            if (waypoint.EntryPoint && null != waypoint.Button)
            {
                waypoint.Button.Handler = waypoint.OriginalHandler;
                waypoint.Button.SetReturnKey(waypoint.OriginalReturnKey);
            }
            if (null != waypoint.Group)
            {
                waypoint.Group.WaypointTree.Remove(waypoint);
                --waypoint.Group.ActiveCount;
            }
            // A waypoint made without a button, as in ContactSubject, has no entry in the effect
            // table.
            if (null != waypoint.Button)
                systemTutorial.WaypointEffectTree.Remove(waypoint.Button);
            systemTutorial.WaypointTree.Remove(waypoint);
        }

        public static NBase.NObject.NFlyweight.Asset GetEffectVisualAsset(ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effect)
        {
            // Only the first visual of the effect is used; an effect with no visuals gives null.
            if (null == effect || 0 == effect.Visual.Count)
                return null;
            return effect.Visual[0].AssetFlyweight;
        }

        /// <summary>
        /// The player chose the tutorial of a content that must be open first: the content opens
        /// through its button's own handler, and the subject waits for its control.
        /// </summary>
        internal static void ConfirmEntryPoint(TutorialObject.Waypoint waypoint)
        {
            TutorialObject systemTutorial = Prepare();
            systemTutorial.ActiveSubject = waypoint.Subject;
            // A null page marks the subject as waiting for its control. OpenControl starts only an
            // active subject whose page is still null.
            waypoint.Subject.Page = null;

            Unbind(systemTutorial, waypoint);
            // With no original handler, as for a waypoint without a button, the content is not
            // opened here.
            if (null == waypoint.OriginalHandler)
                return;
            // The button is placed in Temp before the original handler's OnUp runs.
            UIBase.NComponent.Static.Instance.Temp = waypoint.Button;
            waypoint.OriginalHandler.OnUp();
        }

        /// <summary>
        /// The content's control opened: a subject waiting for it starts once its condition holds.
        /// </summary>
        public static void OpenControl(ESubject eSubject)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field)
                return;

            TutorialObject.Subject subject = Prepare().ActiveSubject;
            // Only the waiting active subject of this very content is started. A subject that
            // already has a page is not restarted.
            if (null == subject || null != subject.Page || eSubject != subject.Flyweight.eSubject)
                return;
            // A start condition that does not hold leaves the subject waiting, so a later
            // OpenControl can try again.
            if (null != subject.StartCondition && false == subject.StartCondition.CheckStart(subject))
                return;

            StartSystemTutorial(subject);
        }

        /// <summary>
        /// The player reached a content directly: its subject, still to be taught and without a
        /// running one, is offered.
        /// </summary>
        public static void ContactSubject(ESubject eSubject)
        {
            TutorialObject.Subject subject = Available(eSubject);
            TutorialObject systemTutorial = Prepare();
            // Nothing is offered while another subject is active.
            if (null == subject || null != systemTutorial.ActiveSubject)
                return;

            // The offered waypoint has no button; it is an entry point without the start effect
            // and serves only the popup.
            SystemTutorialEntryPopup.Open(new TutorialObject.Waypoint(subject, null, true, false));
        }

        /// <summary>
        /// Asks the server to start the subject; its answer (OnStart) runs it.
        /// </summary>
        public static void StartSystemTutorial(TutorialObject.Subject subject)
        {
            // ActiveSubject is set before sending, so OnStart can match the reply by index.
            Prepare().ActiveSubject = subject;
            Logic.NPerform.NGame.NUser.QA_StartSystemTutorial.Send((ushort)subject.Flyweight.Index.Value);
        }

        /// <summary>
        /// The server started the subject asked for: it runs from its first page. A refused one
        /// runs no more.
        /// </summary>
        public static void OnStart(short index, bool success)
        {
            TutorialObject systemTutorial = Prepare();
            TutorialObject.Subject subject = systemTutorial.ActiveSubject;
            // Replies for any other subject index are ignored.
            if (null == subject || index != subject.Flyweight.Index.Value)
                return;
            if (false == success)
            {
                systemTutorial.ActiveSubject = null;
                return;
            }
            // The keys are copied first, because Unbind removes entries from the tree during the
            // loop; removing them while enumerating the tree itself would throw.
            foreach (TutorialObject.Waypoint waypoint in new List<TutorialObject.Waypoint>(systemTutorial.WaypointTree.Keys))
            {
                if (waypoint.Subject == subject)
                    Unbind(systemTutorial, waypoint);
            }
            SystemTutorialEntryPopup.Close();
            BuildPage(subject.Flyweight.FirstPage);
        }

        /// <summary>
        /// Shows the page: its entry command runs first, then the UI draws its focus, arrow,
        /// text and picture.
        /// </summary>
        public static void BuildPage(PageFlyweight page)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            TutorialObject.Subject subject = field.SystemTutorial.ActiveSubject;
            if (null == subject)
                return;

            // A fresh page object replaces the previous one. Its being non-null also keeps
            // OpenControl from starting the subject again.
            subject.Page = new TutorialObject.Subject.TPage();
            subject.Page.Flyweight = page;
            subject.Page.Pending = false;

            if (false == page.Entry.Null)
            {
                // The entry command must implement the tutorial IStrategy for its Execute to run
                // with the page's arguments.
                NStrategy.NSystemTutorial.IStrategy strategy = page.Entry.Command.Value as NStrategy.NSystemTutorial.IStrategy;
                strategy.Execute(page.Entry.Args.Value);
            }

            // The UI is loaded only for the first page. LoadCompleteUI draws whatever page is
            // current when loading ends, so pages built during the load show only the latest.
            if (null == field.SystemTutorialUI)
            {
                field.SystemTutorialUI = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemTutorialUI>.Load(LoadCompleteUI);
                return;
            }
            // If the UI object exists but its control is still loading, LoadCompleteUI draws the
            // page instead.
            if (null != field.SystemTutorialUI.Control)
                DrawPage(field.SystemTutorialUI, page);
        }

        private static void LoadCompleteUI(NGameObject.NObject.NField.NControl.SystemTutorialUI objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.SystemTutorialUI);

            NGameObject.NControl.SystemTutorialUI control = objectControl.Control;
            // The whole-screen touch area and the focused touch area share one handler. SetFocus
            // decides which of them is active.
            control.TouchScreen.Handler = new NHandler.NControl.NSystemTutorialUI.TouchScreen();
            control.FocusTouch.Handler = new NHandler.NControl.NSystemTutorialUI.TouchScreen();
            control.SkipButton.Handler = new NHandler.NControl.NSystemTutorialUI.Skip();
            control.Enable(true);

            TutorialObject.Subject subject = field.SystemTutorial.ActiveSubject;
            if (null != subject && null != subject.Page)
                DrawPage(objectControl, subject.Page.Flyweight);
        }

        private static void DrawPage(NGameObject.NObject.NField.NControl.SystemTutorialUI objectControl, PageFlyweight page)
        {
            NGameObject.NControl.SystemTutorialUI control = objectControl.Control;
            control.gameObject.SetActive(true);
            // The skip button shows only when the running subject allows skipping.
            control.SkipButton.gameObject.SetActive(NGameObject.NObject.Static.Instance.Field.SystemTutorial.ActiveSubject.Flyweight.UseSkip.Value);

            PageFlyweight.FocusSub focus = page.Focus;
            SetFocus(focus.eType, focus.X.Value, focus.Y.Value, focus.Width.Value, focus.Height.Value, focus.UseTouch.Value);

            // The arrow is hidden for any point that ArrowPoint has no case for.
            UnityEngine.GameObject arrowPoint = ArrowPoint(control, focus.eArrowPoint);
            control.FocusArrow.gameObject.SetActive(null != arrowPoint);
            if (null != arrowPoint)
                control.FocusArrow.transform.position = arrowPoint.transform.position;

            // A full screen text covers the screen; otherwise the box fits the text within the
            // configured sizes.
            string text = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(page.Text.Language.Value);
            bool fullScreen = page.Text.FullScreen.Value;
            control.FullTextBox.SetActive(fullScreen);
            control.TextBox.SetActive(false == fullScreen && false == string.IsNullOrEmpty(text));
            if (fullScreen)
            {
                control.FullText.SetText(text);
                control.FullTextPortrait.SetSprite(page.Text.Portrait.Value);
            }
            else
            {
                Logic.NConfig.NLogic.TSystemTutorial size = Logic.NConfig.Static.NLogic.SystemTutorial;
                control.Text.SetText(text);
                control.TextPortrait.SetSprite(page.Text.Portrait.Value);
                control.TextBox.transform.localPosition = new UnityEngine.Vector3(page.Text.X.Value, page.Text.Y.Value, 0f);
                UIWidget background = control.TextBackground.Sprite;
                // For example, a label 300 wide with a border of 40 gives 340, which is kept
                // between a minimum of 200 and a maximum of 600. A label 700 wide would give 740
                // and be clamped to 600.
                background.width = UnityEngine.Mathf.Clamp(control.Text.Label.width + size.TextBoxBorderWidth, size.TextBoxMinWidth, size.TextBoxMaxWidth);
                background.height = UnityEngine.Mathf.Clamp(control.Text.Label.height + size.TextBoxBorderHeight, size.TextBoxMinHeight, size.TextBoxMaxHeight);
            }

            // The old picture is hidden until the new one loads. A page without a texture code
            // leaves it hidden.
            control.Texture.gameObject.SetActive(false);
            ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight texture = string.IsNullOrEmpty(page.Texture.Code.Value) ? null : ClientLogic.Table.NFlyweight.NTexture.Texture.Static.Instance.Container.SearchCode(page.Texture.Code.Value);
            if (null != texture)
                objectControl.Texture = NBase.NProcess.NPerform.Resource.AsyncLoadTexture(texture.AssetFlyweight, objectControl, LoadCompleteTexture);
        }

        private static void LoadCompleteTexture(NBase.NObject.Resource.Texture resource)
        {
            NGameObject.NObject.NField.NControl.SystemTutorialUI objectControl = resource.Pair as NGameObject.NObject.NField.NControl.SystemTutorialUI;
            // A finished load is dropped when a newer texture has replaced it or when the control
            // is gone.
            if (null == objectControl || resource != objectControl.Texture || null == objectControl.Control)
                return;
            objectControl.Control.Texture.SetTexture(resource.Value, true);
            objectControl.Control.Texture.gameObject.SetActive(true);
        }

        private static UnityEngine.GameObject ArrowPoint(NGameObject.NControl.SystemTutorialUI control, PageFlyweight.EPoint point)
        {
            switch (point)
            {
                case PageFlyweight.EPoint.Top: return control.ArrowPointTop;
                case PageFlyweight.EPoint.TopLeft: return control.ArrowPointTopLeft;
                case PageFlyweight.EPoint.TopRight: return control.ArrowPointTopRight;
                case PageFlyweight.EPoint.Right: return control.ArrowPointRight;
                case PageFlyweight.EPoint.Bottom: return control.ArrowPointBottom;
                case PageFlyweight.EPoint.BottomRight: return control.ArrowPointBottomRight;
                case PageFlyweight.EPoint.BottomLeft: return control.ArrowPointBottomLeft;
                case PageFlyweight.EPoint.Left: return control.ArrowPointLeft;
                case PageFlyweight.EPoint.Center: return control.ArrowPointRoot;
            }
            return null;
        }

        /// <summary>
        /// Marks the area the page is about: a box or a circle of the given size at the given
        /// place. With useTouch only that area answers a touch; otherwise the whole screen does.
        /// </summary>
        public static void SetFocus(PageFlyweight.EFocusType type, int x, int y, int width, int height, bool useTouch)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.SystemTutorialUI || null == field.SystemTutorialUI.Control)
                return;

            NGameObject.NControl.SystemTutorialUI control = field.SystemTutorialUI.Control;
            // Type None hides the whole focus; Box and Circle each show only their own shape.
            bool focus = PageFlyweight.EFocusType.None != type;
            control.FocusRoot.SetActive(focus);
            control.FocusBox.gameObject.SetActive(PageFlyweight.EFocusType.Box == type);
            control.FocusCircle.gameObject.SetActive(PageFlyweight.EFocusType.Circle == type);
            control.FocusRoot.transform.localPosition = new UnityEngine.Vector3(x, y, 0f);
            if (PageFlyweight.EFocusType.Box == type)
                control.FocusBox.Sprite.SetDimensions(width, height);
            else if (PageFlyweight.EFocusType.Circle == type)
                control.FocusCircle.Sprite.SetDimensions(width, height);

            // Exactly one touch area is active. For example, a Box with useTouch leaves only the
            // box answering, while None, or any type without useTouch, leaves the whole screen
            // answering.
            control.FocusTouch.gameObject.SetActive(focus && useTouch);
            control.TouchScreenRoot.SetActive(false == (focus && useTouch));
        }

        /// <summary>
        /// The last page was read: the UI steps aside while the clear effect plays.
        /// </summary>
        public static void HideUI()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.SystemTutorialUI && null != field.SystemTutorialUI.Control)
                field.SystemTutorialUI.Control.gameObject.SetActive(false);
        }

        /// <summary>
        /// The tutorial UI goes and no subject runs any more.
        /// </summary>
        public static void CloseUI()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // ActiveSubject is cleared even when there is no UI to close.
            field.SystemTutorial.ActiveSubject = null;
            if (null == field.SystemTutorialUI)
                return;

            // The page texture is unloaded before the UI that holds it.
            NBase.NProcess.NPerform.Resource.Unload(field.SystemTutorialUI.Texture);
            field.SystemTutorialUI.Texture = null;
            NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SystemTutorialUI>.Unload(field.SystemTutorialUI);
            field.SystemTutorialUI = null;
        }

        /// <summary>
        /// The running subject is taught: it is not offered again.
        /// </summary>
        public static void CompleteActiveSubject()
        {
            TutorialObject systemTutorial = NGameObject.NObject.Static.Instance.Field.SystemTutorial;
            TutorialObject.Subject subject = systemTutorial.ActiveSubject;
            // Once removed from the table, the subject makes Available return null, so no waypoint
            // or offer for it appears again while this Field object lives.
            if (null != subject)
                systemTutorial.SubjectTree.Remove(subject.Flyweight.Subject.Value);
            CloseUI();
        }
    }
}
