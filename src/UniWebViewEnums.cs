/// <summary>
/// Transition edge choices, including None, and portrait or landscape orientation.
/// </summary>
public enum UniWebViewTransitionEdge {
    None,
    Top,
    Left,
    Bottom,
    Right
}


public enum UniWebViewOrientation {
    Portrait,
    LandScape
}
