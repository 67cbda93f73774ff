/*
 * Whenever the HUD mode changes, sets the target alpha of twelve HUD elements to 0 or 1. Off hides
 * all twelve. OnlyAV shows only the AV buttons. OnlyNotifiers adds the jaeger GUI and the
 * crosshair. On shows all of them. A mode with no case here leaves the elements as they are.
 */
using UnityEngine;

public class SimulatorHUDAlphaManager : HudAlphaManager 
{
	/* Public */
	public CodeWindow codeWindow;
	public GlobeGUI globe;
	public PlayerRankGUI playerRankGUI;
	public AVButtons avButtons;
	public AlgorithmicScanGUI scan;
	public AudiCortexGUI audiCortex;
	public JeagerGUI jeagerGUI;
	public Crosshair crosshair;
	public BrainGUI brainGUI;
	public PilotGUI pilotGUI;
	public SpecialMoveSimGUI smSimGUI;
	public VisorGUI visorGUI;
	
	/* Private --- MonoBehaviour */
	private void Start()
	{
		// Detaches this object from its parent, making it a root object.
		transform.parent = null;
	}
	
	/* Protected --- HudAlphaManager */
	protected override void ChangeMode( HudAlphaManager.Mode to )
	{
		// The base class handles the mode change before the elements are faded.
		base.ChangeMode( to );
		
		switch( to )
		{
			case HudAlphaManager.Mode.Off:
				Fade( codeWindow, 0.0f );
				Fade( globe, 0.0f );
				Fade( playerRankGUI, 0.0f );
				Fade( avButtons, 0.0f );
				Fade( scan, 0.0f );
				Fade( audiCortex, 0.0f );
				Fade( jeagerGUI, 0.0f );
				Fade( crosshair, 0.0f );
				Fade( brainGUI, 0.0f );
				Fade( pilotGUI, 0.0f );
				Fade ( smSimGUI, 0.0f);
				Fade( visorGUI, 0.0f );
				break;

			case HudAlphaManager.Mode.OnlyAV:
				Fade( codeWindow, 0.0f );
				Fade( globe, 0.0f );
				Fade( playerRankGUI, 0.0f );
				Fade( avButtons, 1.0f );
				Fade( scan, 0.0f );
				Fade( audiCortex, 0.0f );
				Fade( jeagerGUI, 0.0f );
				Fade( crosshair, 0.0f );
				Fade( brainGUI, 0.0f );
				Fade( pilotGUI, 0.0f );
				Fade ( smSimGUI, 0.0f);
				Fade( visorGUI, 0.0f );
				break;

			case HudAlphaManager.Mode.OnlyNotifiers:
				Fade( codeWindow, 0.0f );
				Fade( globe, 0.0f );
				Fade( playerRankGUI, 0.0f );
				Fade( avButtons, 1.0f );
				Fade( scan, 0.0f );
				Fade( audiCortex, 0.0f );
				Fade( jeagerGUI, 1.0f );
				Fade( crosshair, 1.0f );
				Fade( brainGUI, 0.0f );
				Fade( pilotGUI, 0.0f );
				Fade (smSimGUI, 0.0f);
				Fade( visorGUI, 0.0f );
				break;

			case HudAlphaManager.Mode.On:
				Fade( codeWindow, 1.0f );
				Fade( globe, 1.0f );
				Fade( playerRankGUI, 1.0f );
				Fade( avButtons, 1.0f );
				Fade( scan, 1.0f );
				Fade( audiCortex, 1.0f );
				Fade( jeagerGUI, 1.0f );
				Fade( crosshair, 1.0f );
				Fade( brainGUI, 1.0f );
				Fade( pilotGUI, 1.0f );
				Fade ( smSimGUI, 1.0f);
				Fade( visorGUI, 1.0f );
				break;
		}
	}
}
