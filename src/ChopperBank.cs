/*
 * Tilts the object about its forward axis according to how far its heading has swung away from a
 * lagging momentum vector.
 */
using UnityEngine;

public class ChopperBank : MonoBehaviour {
	Transform _trans;
	Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}

	public float maxBankAngle = 120;
	public float momentumDelay = 2;
	public float easingSpeed = 4;
	
	Vector3 momentum;
	float bank;
	
	void Start () {
		momentum = trans.forward;
	}
	
	void Update () {
		// Momentum trails the heading; a larger momentumDelay makes it catch up more slowly.
		momentum = Vector3.Lerp(momentum, trans.forward, Time.deltaTime * (1/momentumDelay));
		
		// The bank amount is 0 when aligned and 1 when perpendicular. The side that momentum lies
		// on sets the sign.
		float bankAmount = 1-Vector3.Dot(momentum, trans.forward);
		float moveHorizontal = Vector3.Dot(momentum, trans.right);
		bankAmount *= Mathf.Sign(moveHorizontal);
		
		float bankTarget = bankAmount * maxBankAngle;
		bankTarget *= Mathf.Deg2Rad;
		
		bank = Mathf.Lerp(bank, bankTarget, Time.deltaTime * easingSpeed);
		
		// This RotateAround overload takes radians, hence the Deg2Rad above. The rotation adds to
		// the current one every frame.
		trans.RotateAround(trans.forward, bank);
	}
}
