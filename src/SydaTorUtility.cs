/// <summary>
/// Callbacks that take the control committing keyboard input, or the object whose value changed.
/// </summary>
public delegate void EZKeyboardCommitDelegate(IEzKeyFocusable control);
public delegate void EZValueChangedDelegate(IEzUIObject obj);
