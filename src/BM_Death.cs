/*
 * Becomes valid once the health status reports dead, and then calls Die on the death action each
 * tick.
 */
using UnityEngine;

public class BM_Death : AI_Behaviour {

    public HealthStatus health;
    public A_Death death;

    public override bool IsValid () {
        return health.dead;
    }

    public override void Behave () {
        death.Die ();
    }
}
