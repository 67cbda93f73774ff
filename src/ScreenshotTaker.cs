/*
 * Moves cameras to presets and renders them into a temporary render texture, then copies that into
 * a new Texture2D. Each camera is drawn twice: a normal render, then an alpha-only pass with a
 * shader built from the embedded source, so drawn geometry gets full alpha. Camera settings and
 * the active render texture are put back afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenshotTaker : MonoBehaviour {
	
	/// <summary>
	/// The pass writes only alpha, always passes the depth test and outputs a constant 1, so every
	/// pixel covered by geometry gets alpha 1 while colours from the first render stay.
	/// </summary>
	const string shaderCode = @"
  // Unlit alpha-blended shader.
		// - no lighting
		// - no lightmap support
		// - no per-material color
		Shader ""Hidden/RenderAlpha""
		{
			Properties 
			{
			}
			
			SubShader 
			{
				ZWrite Off
				ColorMask A
				ZTest Always
				Fog { Mode Off }
				
				Pass 
				{
					Lighting Off
					Color (1,1,1,1)
				}
			}
		}
	";
	
	public Camera[] multiCameras;
	
	Material _material;
	
	public TextureFormat textureFormat = TextureFormat.ARGB32;
	
	/// <summary>
	/// The material is created on first access and its shader reused after that.
	/// </summary>
	public Shader screenshotShader {
		get {
			if(!_material){
				_material = new Material(shaderCode);
			}
			return _material.shader;
		}
	}
	
	/// <summary>
	/// Holds, per camera, the local pose and field of view it had before its last PositionCamera
	/// call.
	/// </summary>
	Dictionary<Camera,CameraPreset> lastSettings = new Dictionary<Camera, CameraPreset>();
	
	public void PositionCamera(Camera camera, CameraPreset preset){
		
		Transform t = camera.transform;
		
		CameraPreset lastSetting = new CameraPreset(t.localPosition,t.localEulerAngles,camera.fov);
		
		if(lastSettings.ContainsKey(camera)){
			lastSettings[camera] = lastSetting;
		}else{
			lastSettings.Add(camera,lastSetting);
		}
		
		t.localPosition = preset.position;
		t.localRotation = Quaternion.Euler(preset.rotation);
		camera.fov = preset.fov;
	}
	
	public void PositionCamera(CameraPreset preset){
		foreach(Camera camera in multiCameras){
			PositionCamera(camera,preset);
		}
	}
	
	/// <summary>
	/// Each camera in multiCameras must have been positioned before, or the dictionary lookup
	/// throws. Because PositionCamera records again, a second call switches back to the preset.
	/// </summary>
	public void ResetCamera(){
		foreach(Camera camera in multiCameras){
			PositionCamera(camera,lastSettings[camera]);
		}
	}
	
	public Texture2D GetScreenshot(int width, int height){
		return GetScreenshot(width,height,textureFormat,multiCameras);
	}
	
	public Texture2D GetScreenshot(int w, int h, TextureFormat textureFormat, params Camera[] cameras)
    {
		RenderTexture old_rt = RenderTexture.active;

		RenderTexture rt = RenderTexture.GetTemporary(w, h, 32);   //32bit depth is a must-have
		RenderTexture.active = rt;
		
		// Cameras render into the same texture in array order, so later ones draw on top of what
		// earlier ones left, subject to their own clear flags.
		foreach(Camera camera in cameras){
			
			// camera render mode backup
			RenderTexture cam_renderTexture_tmp = camera.targetTexture;
			Rect cam_pixelRect_tmp = camera.rect;
			CameraClearFlags clearFlags_tmp = camera.clearFlags;
	
			// force camera parameters for taking screenshot
			camera.targetTexture = rt;
			// The full-viewport rect makes the camera fill the whole screenshot.
			camera.rect = new Rect(0.0f,0.0f,1.0f,1.0f);

			camera.Render();
			
			// force camera not to clear before the alpha pass
			CameraClearFlags tmpCamClearFlags = camera.clearFlags;
			// Clearing here would erase the colour render just made.
			camera.clearFlags = CameraClearFlags.Nothing;
			// render alpha-channel only
			camera.RenderWithShader(screenshotShader,string.Empty);
			
			// restore camera clear mode
			camera.clearFlags = tmpCamClearFlags;
	
			// reset camera render mode to backup
			camera.targetTexture = cam_renderTexture_tmp;
			camera.rect = cam_pixelRect_tmp;
			camera.clearFlags = clearFlags_tmp;
			
		}
		
		// The pixels are read before rt is released, since a released temporary may be handed out
		// again.
		Texture2D tex = FromRenderTexture(rt,textureFormat);
		RenderTexture.active = old_rt;
		RenderTexture.ReleaseTemporary(rt);
		return tex;
    }
	
	public Texture2D GetScreenshot(int w, int h, TextureFormat textureFormat, Texture src)
    {
		RenderTexture rt = RenderTexture.GetTemporary(w, h, 32);   //32bit depth is a must-have
		Graphics.Blit(src,rt);
		Texture2D tex = FromRenderTexture(rt,textureFormat);
		RenderTexture.ReleaseTemporary(rt);
		return tex;
    }
	
	static Texture2D FromRenderTexture(RenderTexture src, TextureFormat format){
        Texture2D tex = new Texture2D(src.width, src.height, format, false);
        tex.name = "Screenshot";
        // HideAndDontSave keeps the texture out of scene saving and automatic unloading, so the
        // caller must destroy it.
        tex.hideFlags = HideFlags.HideAndDontSave;
		
		RenderTexture oldActive = RenderTexture.active;
		
		// ReadPixels copies from the active render texture, so src is made active for the read and
		// the previous one is restored.
		RenderTexture.active = src;
		tex.ReadPixels(new Rect(0, 0, src.width, src.height), 0, 0);
		tex.Apply();
		
		RenderTexture.active = oldActive;
		
		return tex;
	}
	
}
