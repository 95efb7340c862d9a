/// <summary>
/// Handler with no arguments, called when a tutorial blocker is clicked.
/// </summary>
public delegate void BlockerClickHandler();
