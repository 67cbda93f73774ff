/*
 * Each frame, in edit mode too, sends this transform's world up, right and forward axes to the
 * renderer's material, setting only the vectors the shader declares.
 */
using UnityEngine;
 
 [ExecuteInEditMode]
 public class PassWorldVectors : MonoBehaviour {
 
     private Transform _trans;
     private Transform trans { get {
             if (_trans == null) _trans = transform;
             return _trans;
         } }
 
     private Material _mat;
     private Material mat { get {
             // renderer.material returns a per-renderer instance, which is cached here after the
             // first access.
             if (_mat == null) _mat = renderer.material;
             return _mat;
         } }
 
     void Update() {
 
         if (mat.HasProperty("_WorldUp"))
             mat.SetVector("_WorldUp", trans.up);
 
         if (mat.HasProperty("_WorldRight"))
             mat.SetVector("_WorldRight", trans.right);
 
         if (mat.HasProperty("_WorldForward"))
             mat.SetVector("_WorldForward", trans.forward);
 
     }
 
 }
