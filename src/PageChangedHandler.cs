/// <summary>
/// Handler with no arguments, called when a result page is changed by a touch.
/// </summary>
public delegate void PageChangedHandler();
