using UnityEngine;

// Blob shadow of _target cast away from guidingLight; the engine stand-in draws nothing, so only the state is kept.
public class CharacterShadow : MonoBehaviour
{
	[SerializeField]
	protected Transform _target;
	protected Transform guidingLight;

	public void OnPreCull()
	{
	}

	public void OnPostRender()
	{
	}
}
