/*
 * Keeps a pool of points that can be spent and refilled, held between zero and maximumAmount, and
 * refilled each frame by rechargeRate per second. Every overload of Take and Add ends in one of
 * the two ref versions. Those two pass negative amounts to each other, and they write back through
 * the ref how much could actually move.
 */
using UnityEngine;

public class ActionPoints : MonoBehaviour
{
	public float rechargeRate = 0;

	public float maximumAmount = 100;
	public float initialAmount = 100;

	public float currentAmount { get; private set; }
	
	public float currentPercentage
	{
		get { return currentAmount/maximumAmount; }
	}

	public bool Take( float amount )
	{
		return Take(amount, false);
	}

	public bool Take( float amount, bool drain )
	{
		float inOutAmount =  amount;
		return Take(ref inOutAmount, drain);
	}

	/// <summary>
	/// When there isn't enough, amount is rewritten to what was available and false is returned.
	/// For example, with 30 held, taking 50 reports 30 and returns false. The pool stays at 30, or
	/// drops to 0 when drain is set.
	/// </summary>
	public bool Take( ref float amount, bool drain )
	{
		// Allows negative amounts to handled gracefully
		if( amount < 0 )
		{
			float added = -amount;
			bool result = Add( ref added, drain );
			amount = -added;
			return result;
		}

		float newAmount = currentAmount - amount;
		
		if( newAmount < 0 )
		{
			amount = currentAmount;
			
			if( drain )
				currentAmount = 0;
			
			return false;
		}
		
		currentAmount = newAmount;
		return true;
	}

	public bool Add( float amount )
	{
		// Defaults to fill, so a recharge near the top stops exactly at maximumAmount instead of
		// being refused.
		return Add(amount, true);
	}

	public bool Add( float amount, bool fill )
	{
		float inOutAmount = amount;
		return Add( ref inOutAmount, fill );
	}

	public bool Add( ref float amount, bool fill )
	{
		// Allows negative amounts to be handled gracefully
		if( amount < 0 )
		{
			float taken = -amount;
			bool result = Take( ref taken, fill );
			amount = -taken;
			return result;
		}

		float newAmount = currentAmount + amount;
		
		// With 90 held and a maximum of 100, adding 20 reports 10 and returns false. With fill
		// set, the pool becomes 100.
		if( newAmount > maximumAmount )
		{
			amount = maximumAmount - currentAmount;
			
			if( fill )
				currentAmount = maximumAmount;
			
			return false;
		}
		
		currentAmount = newAmount;
		return true; 
	}
	
	protected void Awake()
	{
		// A designer-set initialAmount outside 0..maximumAmount is clamped here.
		currentAmount = Mathf.Clamp( initialAmount, 0, maximumAmount );
	}
	
	protected void Update()
	{
		float taking = rechargeRate * Time.deltaTime;
		
		Add( taking );
	}
}
