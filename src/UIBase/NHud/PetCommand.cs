/*
 * Pops up four pet action buttons for a limited time. ResetTime shows them with staggered tweens
 * and pushes the hide time 5 seconds ahead. Update starts the reverse hide tweens 1.5 seconds
 * before that time, and at that time turns the buttons and this object off. The static
 * ActiveCommand points to the first instance shown and is cleared only when that instance closes.
 */
using UIBase.NHud.NPetCommand;
using Logic;
using Logic.NEvent;

namespace UIBase.NHud
{
  public class PetCommand : IHud
  {
    public UIBase.NHud.NPetCommand.PopupButton TalkButton;
    public UIBase.NHud.NPetCommand.PopupButton LoveButton;
    public UIBase.NHud.NPetCommand.PopupButton PunchButton;
    public UIBase.NHud.NPetCommand.PopupButton FeedButton;
    public UIBase.NComponent.CUIText FeedCount;
    public UIBase.NComponent.CUISprite FeedIcon;
    public UIBase.NComponent.CUISprite FeedDisable;

    private bool show;
    private bool closing;
    private float hideTime;
    private float showduration = 5f;

    private float popupdelay = 0.3f;
    private float popupduration = 0.5f;

    private static PetCommand activeCommand = null;
    public static PetCommand ActiveCommand
    {
      get { return PetCommand.activeCommand; }
    }

    /// <summary>
    /// Ignored while closing. The first call after a close shows the buttons and claims
    /// ActiveCommand if it is free, and every call moves hideTime 5 seconds ahead. Buttons pop in
    /// from Feed to Punch, 0.3 seconds apart; Show does nothing on a button already shown. This
    /// object itself is not reactivated here.
    /// </summary>
    public void ResetTime()
    {
      if (this.closing) {
        return;
      }

      if (this.show == false) {
        this.show = true;

        this.FeedButton.gameObject.SetActive(true);
        this.TalkButton.gameObject.SetActive(true);
        this.LoveButton.gameObject.SetActive(true);
        this.PunchButton.gameObject.SetActive(true);

        if (null == PetCommand.ActiveCommand) {
          PetCommand.activeCommand = this;
        }
      }

      this.hideTime = UnityEngine.Time.time + this.showduration;
      this.FeedButton.Show(this.popupdelay * 0 , this.popupduration);
      this.TalkButton.Show(this.popupdelay * 1, this.popupduration);
      this.LoveButton.Show(this.popupdelay * 2, this.popupduration);
      this.PunchButton.Show(this.popupdelay * 3, this.popupduration);
    }

    protected void Update()
    {
      // Closing starts 1.5 seconds early in reverse order. ResetTime at 10 gives hideTime 15; the
      // tweens start at 13.5, and the last one, Feed, ends at 14.9.
      if ((this.closing == false) && (this.hideTime <= UnityEngine.Time.time + 1.5f)) {
        this.closing = true;

        this.PunchButton.Hide(this.popupdelay * 0, this.popupduration);
        this.LoveButton.Hide(this.popupdelay * 1, this.popupduration);
        this.TalkButton.Hide(this.popupdelay * 2, this.popupduration);
        this.FeedButton.Hide(this.popupdelay * 3, this.popupduration);
      }

      // hideTime starts at 0, so an instance that is active without a ResetTime call turns itself
      // off on its first Update.
      if (this.hideTime <= UnityEngine.Time.time) {
        this.closing = false;
        this.show = false;

        this.FeedButton.gameObject.SetActive(false);
        this.TalkButton.gameObject.SetActive(false);
        this.LoveButton.gameObject.SetActive(false);
        this.PunchButton.gameObject.SetActive(false);
        this.gameObject.SetActive(false);

        if (PetCommand.ActiveCommand == this) {
          PetCommand.activeCommand = null;
        }
      }
    }
  }
}
