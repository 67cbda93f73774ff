// Background frame behind a customizer tab's tools, drawn as a plain texture.
public class ToolsFrame : OnGUITexture {}
