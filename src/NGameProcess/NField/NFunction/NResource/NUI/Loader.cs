namespace NGameProcess.NField.NFunction.NResource.NUI
{
    /// <summary>
    /// Loads a UI control from the UI table row whose code is the control's type name (or the name
    /// given), keeps the resource on the object control, and unloads it again. Load returns the
    /// object control at once; the LoadSuccess callback runs when the resource has loaded.
    /// </summary>
    public static class Loader<T> where T : NGameObject.NObject.AObjectControl, new()
    {
        public delegate void LoadSuccess(T objectControl);

        public static T Load(LoadSuccess loadSuccess)
        {
            return Load(typeof(T).Name, loadSuccess);
        }

        public static T Load(string name, LoadSuccess loadSuccess)
        {
            T objectControl = new T();
            objectControl.LoadSuccessEvent = loadSuccess;
            objectControl.Flyweight = ClientLogic.Table.NFlyweight.NUI.UI.Static.Instance.Container.SearchCode(name);
            if (null == objectControl.Flyweight)
            {
                // Without a table row nothing is loaded, and the callback never runs.
                UnityEngine.Debug.LogError(name + " is not exist Table UI flyweight.");
                return objectControl;
            }

            // A row without an asset name is loaded by its resource path, otherwise from its bundle.
            if (null != objectControl.Flyweight.AssetFlyweight)
            {
                objectControl.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                    objectControl.Flyweight.AssetFlyweight, objectControl, LoadComplete);
            }
            else
            {
                var package = NBase.NProcess.NPerform.Package.Search(objectControl.Flyweight.AssetBundle.Value);
                objectControl.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(
                    objectControl.Flyweight.Asset.Value, package, objectControl, LoadComplete);
            }
            return objectControl;
        }

        private static void LoadComplete(NBase.NObject.Resource.GameObject resource)
        {
            T objectControl = resource.Pair as T;
            // Unloaded before the load finished: the caller has already let it go.
            if (resource.DestroyWait || null == objectControl)
                return;

            UnityEngine.GameObject gameObject = resource.Value;
            NBase.Window window = Window();
            if (null != window)
                gameObject.transform.parent = window.Form.UIEntity.GameObject.transform;
            gameObject.transform.localScale = UnityEngine.Vector3.one;

            var control = gameObject.GetComponent(typeof(NGameObject.NControl.IControl)) as NGameObject.NControl.IControl;
            if (null == control)
            {
                // Missing art: the blank placeholder gets a bare control of the wanted type.
                System.Type controlType = ControlType();
                if (null == controlType)
                {
                    UnityEngine.Debug.LogError(resource.Name + " was not attached on the GameObject.");
                    return;
                }
                UnityEngine.Debug.LogWarning(resource.Name + " has no control; a blank one is attached.");
                control = gameObject.AddComponent(controlType) as NGameObject.NControl.IControl;
            }

            // Labels, hidden ones too, take the game font once it is loaded.
            var font = NGameObject.NObject.Static.Instance.Font;
            if (null != font && null != font.Resource && null != font.Resource.Value)
            {
                foreach (var uiLabel in control.GetComponentsInChildren<UILabel>(true))
                    uiLabel.trueTypeFont = font.Resource.Value;
            }

            objectControl.SetControl(control);
            control.Flyweight = objectControl.Flyweight;

            var loadSuccess = objectControl.LoadSuccessEvent as LoadSuccess;
            if (null != loadSuccess)
                loadSuccess(objectControl);
        }

        /// <summary>
        /// Hides the control and releases its resource. A null object control is ignored.
        /// </summary>
        public static void Unload(T objectControl)
        {
            if (null == objectControl)
                return;

            NGameObject.NControl.IControl control = objectControl.GetControl();
            if (null != control)
                control.Disable();

            NBase.NProcess.NPerform.Resource.Unload(objectControl.Resource);
            objectControl.SetControl(null);
        }

        // The scene whose UI root takes the control: the field, else the lobby.
        private static NBase.Window Window()
        {
            var instance = NGameObject.NObject.Static.Instance;
            if (null != instance.Field)
                return instance.Field.Window;
            if (null != instance.Lobby)
                return instance.Lobby.Window;
            return null;
        }

        // The control class named by the Control property of T or of its nearest base that has one.
        private static System.Type ControlType()
        {
            for (System.Type type = typeof(T); null != type; type = type.BaseType)
            {
                var property = type.GetProperty("Control", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
                if (null != property && typeof(NGameObject.NControl.IControl).IsAssignableFrom(property.PropertyType) && !property.PropertyType.IsAbstract)
                    return property.PropertyType;
            }
            return null;
        }
    }
}
