/*
 * Spawns a short-lived HUD icon that shows the direction from a reference transform to a world
 * position, then fades it out. Create makes the object under a shared parent and stores the
 * reference, target, texture and pivot. Start adds a HUDIcon, moves the object to the HUD layer
 * and starts two coroutines, and both of them wait for the icon's initalized flag. One coroutine
 * places the icon a third of the screen height off centre and turns it every frame. The other
 * fades the icon over two seconds and then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class HUDHitIndicator : MonoBehaviour 
{
	static Transform _parent;
	static Transform parent
	{
		get
		{
			// Unity's == null also reports a destroyed object as null, so the parent is rebuilt if
			// it was destroyed.
			if(_parent == null)
			{
				_parent = new GameObject("HitIndicators").transform;
			}
			
			return _parent;
		}
	}
	
	public static HUDHitIndicator Create(Transform reference, 
											Vector3 worldPos, 
											Vector3 center, 
												Texture2D texture)
	{
		var obj = new GameObject("HitIndicator");
		obj.transform.parent = parent;
		
		var indicator = obj.AddComponent<HUDHitIndicator>();
		
		indicator.reference = reference;
		indicator.worldPos = worldPos;
		indicator.texture = texture;
		indicator.screenCenter = center;
		
		return indicator;
	}

	Transform reference;
	Vector3 worldPos;
	Vector3 screenCenter;
	Texture2D texture;
	
	HUDIcon icon;
	
	float alpha
	{
	    get { return icon.alpha; }
	    set { icon.alpha = value; }
	}

	public float angle
	{
		// This is the signed angle about world up between the camera's forward and the
		// reference-to-target direction, with both flattened to the horizontal plane.
		get { return Math.SignedAngle(Math.FlattenY(Camera.main.transform.forward), Math.FlattenY(worldPos - reference.position), Vector3.up); }
	}

	void Start () 
	{
		icon = gameObject.AddComponent<HUDIcon>();
		icon.texture = texture;

		gameObject.layer = LayerMask.NameToLayer("HUD");
		
		icon.rectangleSettings.useElement2D = false;
		// The icon stays invisible until FadeOut's first step sets alpha to 1.
		icon.alpha = 0.0f;

		StartCoroutine(FadeOut());
		StartCoroutine(PositionEffect());
	}
	
	IEnumerator PositionEffect()
	{
		Vector2 offset = -Vector2.up * Screen.height * 0.3333f;

		Vector2 center = new Vector2(Screen.width/2.0f, Screen.height/2.0f);
		Vector2 point = new Vector2(texture.width/2.0f, texture.height/2.0f);

		// For example, on a 1920x1080 screen with a 64x64 texture: centre (960, 540) plus offset
		// (0, -360) minus half size 32 gives a rect at (928, 148).
		Rect rect = new Rect(center.x-point.x+offset.x, center.y-point.y+offset.y, texture.width, texture.height);

		icon.rectangleSettings.rect = rect;

		while(!icon.initalized)
		{
		    yield return null;
		}
		
		while(true)
		{
		    icon.dirty = true;
		    icon.UpdatePosition();
		
			// Each frame the icon is marked dirty and updated, and then the transform turns about
			// screenCenter by the negated current heading.
			transform.RotateAround(screenCenter, Vector3.forward, -angle);

		    yield return null;
		}
	}
	
	IEnumerator FadeOut()
	{
	    while(!icon.initalized)
	    {
	        yield return null;
	    }
	
	    var t = new Timer(2.0f);
	
	    while( t )
	    {
	        // While the two-second timer runs, alpha falls as progress rises: at one second it is
	        // about 0.5.
	        alpha = 1.0f - t.progress;
	        yield return null;
	    }
	
		// This stops the endless PositionEffect loop before the object is removed.
		StopAllCoroutines();
		Destroy(gameObject);
	}
}
