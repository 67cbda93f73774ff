/*
 * Inspector settings for one partner choice: its partner type, stat bonuses that default to 1, and
 * the bio and birth key strings.
 */
using System;

using UnityEngine;

public class PartnerSelectOption : MonoBehaviour
{
    public Missions.PartnerType type;

    public RobotStats stats;

    public string bioKey = "bio_";
    public string birthKey = "birth_";

    [Serializable]
    public class RobotStats
    {
        public float attackBonus   = 1;
        public float defenceBonus  = 1;
        public float smBonus       = 1;
    }
}
