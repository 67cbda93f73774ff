/// <summary>
/// Immutable value describing a screen mode change: its width, its height and whether it is
/// fullscreen.
/// </summary>
public struct ScreenEvent {
    public readonly int width;
    public readonly int height;
    public readonly bool isFullScreen;

    public ScreenEvent(int width, int height, bool isFullScreen) {
        this.width = width;
        this.height = height;
        this.isFullScreen = isFullScreen;
    }
}
