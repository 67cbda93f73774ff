/*
 * On Start, sets each animator layer i to layerWeights[i]; an empty array changes no weights.
 */
using UnityEngine;

public class MecanimLayerWeightConfig : MonoBehaviour {

	public Animator animator;
	public float[] layerWeights = new float[0];

	void Start () 
	{
		for (int layerNr = 0; layerNr < layerWeights.Length; layerNr++)
		{
			animator.SetLayerWeight(layerNr, layerWeights[layerNr]);			
		}
	}
}
