/*
 * Inherits all of BM_Move's steps and is always valid.
 */
using UnityEngine;

public class BM_Run : BM_Move {

    public override bool IsValid () {
        return true;
    }
}
