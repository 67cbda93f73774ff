/*
 * Exposes one event per customizer action, each with a public method that fires it. Callers such
 * as UI handlers can trigger events through these methods instead of the EventInfo fields. Only
 * BodyPartSelected forwards an argument, the selected part type.
 */
using UnityEngine;

public class CustomizerEvents : MonoBehaviour {
	
	public EventInfo<RobotPartHandle.PartType> bodyPartSelected = new EventInfo<RobotPartHandle.PartType>();
	public EventInfo toggleGUI = new EventInfo();
	public EventInfo posterSelected = new EventInfo();
	public EventInfo effectSelected = new EventInfo();
	public EventInfo bodyPartChanged = new EventInfo();
	public EventInfo decalSelected = new EventInfo();
	public EventInfo quit = new EventInfo();
	
	public void PosterSelected()
	{posterSelected.Invoke();}
	
	public void ToggleGUI()
	{toggleGUI.Invoke();}
	
	public void EffectSelected()
	{effectSelected.Invoke();}
	
	public void DecalSelected()
	{decalSelected.Invoke();}
	
	public void BodyPartSelected(RobotPartHandle.PartType type)
	{bodyPartSelected.Invoke(type);}
	
	public void BodyPartChanged()
	{bodyPartChanged.Invoke();}
	
	public void OnQuit()
	{quit.Invoke();}
}
