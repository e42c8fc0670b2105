/*
 * Holds a settable GstarOption control reference, null until assigned; the constructor does
 * nothing.
 */
namespace NGameObject.NObject.NStatic {
    using NGameObject.NControl;
    /// <summary>
    /// 로딩 정보창
    /// </summary>
    public class GstarOpeion
    {
        public GstarOpeion() { }
        public NGameObject.NControl.GstarOption Control { get; set; }
    }
}
