// Background frame of the welcome screen, drawn as a plain texture.
public class MainFrame : OnGUITexture {}
