using UnityEngine;
using System.Collections.Generic;

public class PanicInput : BaseInput {
	private Transform _trans;
	private Transform trans {
		get {
			if(_trans == null)
				_trans = transform;
			return _trans;
		}
	}
	
	public DamageCollider[] damageColliders;
	
	public NavigationPoint refugePoint { get; private set; }
	
	public float panicChance = 0.2f;
	public float minPanicTime = 10f;
	public float maxPanictime = 20f;
	private Timer panicTimer;
	public bool panics {
		get {
			// panicTimer is only made in OnHit, so reading this before that first panic depends on
			// Timer's default value.
			return !panicTimer.expired && refugePoint != null;
		}
	}
	
	private List<NavigationPoint> refugePoints;
	
	void OnEnable() {
		// Refuge points are looked up again each time the component is enabled.
		refugePoints = Hierarchy.GetComponentsWithTag<NavigationPoint>("Refuge");
		foreach(var k in damageColliders)
			k.onHit.Subscribe(OnHit);
	}
	
	public void CalmDown() {
		refugePoint = null;
	}
	
	void OnDestroy() {
		foreach(var k in damageColliders)
			k.onHit.Unsubscribe(OnHit);
	}
	
	void OnHit(DamageInfo damageInfo) {
		// if I'm already panicking, ignore
		if(panics)
			return;
		
		// Only critical hits or knockdowns can cause panic, with the chance panicChance.
		if(damageInfo.isCritical || damageInfo.isKnockdown) {
			// should I panic?
			if(refugePoints.Count > 0 && Random.value < panicChance) {
				// then, for how long?
				panicTimer = new Timer(Random.Range(minPanicTime, maxPanictime));
				// where should I run to?
				List<NavigationPoint> points = new List<NavigationPoint>();
				foreach(var k in refugePoints) {
					// Only refuges behind the entity count (negative dot), so it runs away from
					// what it faces; the nearest one comes first after the sort.
					if(Vector3.Dot(trans.forward, (k.position - trans.position).normalized) < 0f)
						points.Add(k);
				}
				points.Sort((a, b) => ((a.position - trans.position).magnitude.CompareTo((b.position - trans.position).magnitude)));
				if(points.Count > 0) {
					refugePoint = points[0];
				}
				// eh? there wasn't any refuge point at the back of this entity? that's a very unlikely case
				else {
					refugePoint = null;
				}
			}
		}
	}
}
