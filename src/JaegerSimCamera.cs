/*
 * Makes the attached camera render every object with one shader. The empty tag means every object
 * is replaced, not only those matching a tag.
 */
using UnityEngine;

public class JaegerSimCamera : MonoBehaviour
{	
	public Shader shader;
	
	private void Start()
	{
		camera.SetReplacementShader( shader, string.Empty );
	}
}
