/*
 * Shows an icon on a UITexture by looking up an icon code in the icon table to get a texture path,
 * then handing this object to AsyncIconTextureFactory to load the texture. SetSprite and
 * SetSpriteCustomSize record the code, pixel-perfect flag and scale, then call load. load releases
 * any earlier request and hides the widget until onTextureLoaded shows it. onTextureLoaded sizes
 * the widget and sets a filter mode chosen by the static testMode; in Blur mode it also renders a
 * blurred copy into a child widget drawn behind the icon.
 */
using UnityEngine;

using NGameObject.NResource;


namespace UIBase.NComponent
{
public class CUIItemIcon : AsyncIconTextureFactory.IAsyncTexture
  {
    public string Default;
    public UITexture uiTexture;
    protected string iconName;
    protected string texturePath;
    protected bool pixelPerfect;


    public static CUIItemIcon.TestMode testMode = CUIItemIcon.TestMode.Default;
    public enum TestMode
    {
      Default = 0,
      Bilinear = 1,
      Blur = 2,
    };
    private Texture2D blurTexture = null;
    /// <summary>
    /// Created on the first successful blur and shared by all instances.
    /// </summary>
    private static Material blurMaterial = null;
    public static bool notSupportBlur = false;
    public static float blurSize = 3.0f;
    public static int downsample = 1;
    public static int blurIterations = 2;
    public static float alpha = 0.8f;
    public static CUIItemIcon.BlurType blurType = CUIItemIcon.BlurType.StandardGauss;

    public enum BlurType
    {
      StandardGauss = 0,
      SgxGauss = 1,
    }
    protected string _baseSprite = "blank64";
    //  Accessor
    public override string TexturePath { get { return texturePath; } }
    //  Unity Event
    public void Awake() { onAwake(); }
    public void OnEnable() { onEnable(); }
    public void OnDisable() { }
    public void OnDestroy() { onDestroy(); }
    //  Actions
    protected virtual void onAwake()
    {
      // With no texture assigned, one is added and the method returns before loading, so the icon
      // appears only after a later SetSprite.
      if (null == uiTexture)
      {
        uiTexture = gameObject.AddComponent<UITexture>();
        return;
      }

      if (null == uiTexture) { return; }

      load();
    }
    protected virtual void onEnable() { }
    protected virtual void onDestroy() { unload(); }
    protected virtual void onUpdate() { }

    public virtual void SetSprite(string name, bool isMakePixelPerfect = false)
    {
      // The same code and flag again do nothing, so a shown or loading icon is not reloaded; scale
      // is not compared here and is reset to 1 below.
      if (iconName == name
        && pixelPerfect == isMakePixelPerfect) { return; }
      iconName = name;
      pixelPerfect = isMakePixelPerfect;
      scale = 1f;
      this.load();
    }

    protected float scale = 1.0f;

    /// <summary>
    /// Forces pixel-perfect sizing, which onTextureLoaded then scales: a 64x64 texture with scale
    /// 1.5 ends at 96x96.
    /// </summary>
    public virtual void SetSpriteCustomSize(string name, float scale)
    {
      if (iconName == name && this.scale == scale)
      {
        return;
      }

      this.iconName = name;
      this.pixelPerfect = true;
      this.scale = scale;

      this.load();
    }

    public void SetAlpha(float alpha)
    {
      if (null == uiTexture) { return; }
      Color color = uiTexture.color;
      color.a = alpha;
      uiTexture.color = color;
    }

    public void Clear()
    {
      SetSprite(_baseSprite);
    }
    public void SetDefault()
    {
      SetSprite(Default);
    }

    protected void load()
    {
      // The earlier request is released before a new one is made; unload also empties texturePath,
      // which the lookup below refills.
      unload();

      uiTexture.enabled = false;
      texturePath = string.Empty;

      if (string.IsNullOrEmpty(iconName)) { return; }
      // An unknown code leaves texturePath empty, so the widget stays hidden and nothing is
      // requested.
      var obj = ClientLogic.Table.NFlyweight.NUI.Icon.Static.Instance.BinaryContainer.SearchCode(iconName);
      if (obj != null)
      {
        texturePath = obj.Path;
      }

      if (string.IsNullOrEmpty(texturePath)) { return; }

      AsyncIconTextureFactory.Instance.Load(this);
    }

    protected void unload()
    {
      if (null != uiTexture)
      {
        uiTexture.mainTexture = null;
        uiTexture.enabled = false;
      }

      // A non-empty path marks an icon that was passed to the factory, so only those are unloaded.
      if (false == string.IsNullOrEmpty(texturePath))
      {
        AsyncIconTextureFactory.Instance.Unload(this);
      }
      texturePath = string.Empty;
    }
    public override void onTextureLoaded(Texture2D texture)
    {
      if (null == uiTexture) { return; }

      uiTexture.mainTexture = texture;
      uiTexture.enabled = true;

      if (pixelPerfect)
      {
        uiTexture.MakePixelPerfect();
      }

      // The casts truncate: a width of 45 at scale 1.5 gives 67.
      int width = (int) (uiTexture.width * scale);
      int height = (int) (uiTexture.height * scale);

      uiTexture.SetDimensions(width , height);

      if (testMode == CUIItemIcon.TestMode.Bilinear)
      {
        texture.filterMode = FilterMode.Bilinear;
      }
      else if (testMode == CUIItemIcon.TestMode.Blur)
      {
        // The icon stays point filtered while a bilinear blurred copy is built at the widget's
        // size.
        texture.filterMode = FilterMode.Point;
        createBlurTexture(texture , width , height);
      }
      else
      {
        if (FilterMode.Point != texture.filterMode)
        {
          texture.filterMode = FilterMode.Point;
        }
      }
    }

    /// <summary>
    /// Blurs source on the GPU, reads the result back into blurTexture and shows it in a child
    /// named BlurBackground. The while(true) loop runs at most once; its breaks skip the blur when
    /// the shader is missing or unsupported, after the old blurTexture has already been destroyed.
    /// </summary>
    protected void createBlurTexture(Texture2D source , int width , int height)
    {
      if (null != blurTexture)
        Object.Destroy(blurTexture);

      while (true)
      {
        if (notSupportBlur) { break; }
        if (null == blurMaterial)
        {
          var shader = Shader.Find("FastBlur");
          // A missing shader does not set notSupportBlur, so the lookup is tried again on the next
          // call.
          if (null == shader) { break; }

          if (!shader.isSupported)
          {
            notSupportBlur = true;
            break;
          }

          blurMaterial = new Material(shader);
          blurMaterial.hideFlags = HideFlags.DontSave;
        }

        // texelSize = 1 / 2^downsample; with downsample 1 it is 0.5, and blurSize 3 gives an
        // offset of 1.5.
        float texelSize = 1.0f / ((float) (1.0f * (1 << downsample)));
        blurMaterial.SetVector("_Parameter" , new Vector4(blurSize * texelSize , -blurSize * texelSize , 0.0f , 0.0f));

        int rtWidth = source.width;
        int rtHeight = source.height;

        RenderTexture rt = RenderTexture.GetTemporary(rtWidth , rtHeight , 0 , RenderTextureFormat.Default);
        rt.filterMode = FilterMode.Bilinear;
        Graphics.Blit(source , rt);

        // SgxGauss uses shader passes 3 and 4 instead of 1 and 2.
        int pass = blurType == BlurType.StandardGauss ? 0 : 2;
        for (int i = 0; i < blurIterations; i++)
        {
          // The offset grows by one per iteration: 1.5, then 2.5 with the default values.
          float iterationOffs = i * 1.0f;
          blurMaterial.SetVector("_Parameter" , new Vector4(blurSize * texelSize + iterationOffs , -blurSize * texelSize - iterationOffs , 0 , 0));
          var temp = RenderTexture.GetTemporary(rtWidth , rtHeight , 0 , RenderTextureFormat.Default);
          temp.filterMode = FilterMode.Bilinear;

          Graphics.Blit(rt , temp , blurMaterial , 1 + pass);
          // Each pass writes into a fresh temporary and releases the one it read, so only one
          // temporary is held between passes.
          RenderTexture.ReleaseTemporary(rt);
          rt = temp;

          temp = RenderTexture.GetTemporary(rtWidth , rtHeight , 0 , RenderTextureFormat.Default);
          temp.filterMode = FilterMode.Bilinear;

          Graphics.Blit(rt , temp , blurMaterial , 2 + pass);

          RenderTexture.ReleaseTemporary(rt);
          rt = temp;
        }

        // ReadPixels copies from the active render texture, so rt is made active briefly and the
        // previous target is restored.
        RenderTexture oldActive = RenderTexture.active;
        RenderTexture.active = rt;

        // Sized from the source texture, while the child widget below takes the icon's width and
        // height, so the blur is stretched to fit.
        blurTexture = new Texture2D(rtWidth , rtHeight);
        blurTexture.filterMode = FilterMode.Bilinear;
        blurTexture.wrapMode = TextureWrapMode.Clamp;
        blurTexture.ReadPixels(new Rect(0 , 0 , rtWidth , rtHeight) , 0 , 0);
        blurTexture.Apply();

        RenderTexture.active = oldActive;
        RenderTexture.ReleaseTemporary(rt);

        var findTexture = transform.FindChild("BlurBackground");
        if (null != findTexture)
        {
          UnityEngine.Object.Destroy(findTexture.gameObject);
        }

        GameObject obj = new GameObject("BlurBackground");
        obj.layer = gameObject.layer;
        obj.transform.parent = gameObject.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        UITexture gb = obj.AddComponent<UITexture>();
        gb.mainTexture = blurTexture;
        gb.SetDimensions(width , height);
        // The blur takes the icon's depth and the icon moves one higher to draw on top; each call
        // raises the icon's depth by one more.
        gb.depth = uiTexture.depth;
        gb.alpha = alpha;
        uiTexture.depth = uiTexture.depth + 1;

        break;
      }
    }

  }
}
