/*
 * Derives the player's rank from the number of finished missions, capped at 4, and builds from it
 * the localization key rank_0 to rank_4 and its translated name.
 */
using SLinq;
using UnityEngine;

public static class PlayerStats{
    public static int rank {
        get {
            // Only entries whose value is true count; false entries are ignored.
            int count = DoorUnlocks.finishedMissions.Count(keyPair => keyPair.Value == true);
            return Mathf.Min(count, 4);
        }
    }

    public static string rankLocalizationKey {
        get {
            return "rank_" + rank;
        }
    }

    public static string rankName {
        get {
            return Localization.Translate(rankLocalizationKey);
        }
    }
}
