/*
 * Keeps the robot design being customized and instantiates it on a robot loaded through loader.
 * The design comes from LoadUserDesign, or from the json asset as a default when none is set.
 */
using System.Collections;
using UnityEngine;

public class CustomizerRobotInterface : MonoBehaviour
{
    public TextAsset json;
    public RobotLoader loader;
    public RobotHandle handle;
    
    DesignItem _currentDesign;
    public DesignItem currentDesign {
        get{
            return _currentDesign;
        }
    }
    
    public bool currentDesignSaved {get;set;}

    public Coroutine LoadDesign()
    {
        // Stopping by name first cancels an earlier load that is still running, so only the latest
        // call instantiates.
        StopCoroutine("DoLoadDesign");
        return StartCoroutine("DoLoadDesign");
    }

    IEnumerator DoLoadDesign()
    {
        yield return loader.LoadRobot(out handle);

        // Falls back to the default design when none was chosen before loading.
        if(_currentDesign == null){
            LoadDefault();
        }

        yield return handle.Instantiate(currentDesign.data, null, false);
    }

    public void LoadDefault()
    {
        _currentDesign = new DesignItem();
        _currentDesign.data = (Hashtable)JSON.JsonDecode(json.text);
    }

    public void LoadUserDesign(DesignItem design)
    {
        _currentDesign = new DesignItem();
        _currentDesign.nameKey = design.nameKey;
        _currentDesign.hash = design.hash;
        // The icon is copied only together with data. A design without data gets the default
        // layout but keeps its name key and hash.
        if(design.data != null){
            _currentDesign.data = design.data;
            _currentDesign.icon = design.icon;
        }
        else{
            _currentDesign.data = (Hashtable)JSON.JsonDecode(json.text);
        }
    }

    public void SetCurrentHash(string hash)
    {
        if(_currentDesign != null){
            _currentDesign.hash = hash;
        }
    }
}
