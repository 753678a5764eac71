/// <summary>
/// The kind of touch a TouchHandler is told of.
/// </summary>
public enum ScreenTouchType {
}
