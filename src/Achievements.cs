/// <summary>
/// Tracks what two ninjas do during one level and turns those tallies into three pass/fail
/// achievement results. Gameplay code reports events through the counter and flag methods, each of
/// which only adds one or sets true, and CheckAchievements then asks the subclass's three overrides
/// and stores their answers in achievementAccomplishments. Each subclass fills achievementTexts in
/// its constructor, index by index in the same order as its three checks, and owns the targets,
/// such as an exact jump total or three stars for one ninja. Reset must be called between attempts,
/// because no other method clears the tallies.
/// </summary>
public abstract class LevelAchievements {
    /// <summary>
    /// Per-ninja counters. Keeping the two ninjas apart lets checks such as W2L3's require an exact
    /// count for each ninja, while the jump checks add both ninjas together.
    /// </summary>
    protected int firstNinjaStars;
    protected int secondNinjaStars;
    protected int firstNinjaJumps;
    protected int firstNinjaDoubleJumps;
    protected int secondNinjaJumps;
    protected int secondNinjaDoubleJumps;
    protected int firstNinjaGhosts;
    protected int secondNinjaGhosts;

    /// <summary>
    /// Powerup pickups are counted for both ninjas together, and among the checks below only W3L2
    /// reads them, in its no-pickup check.
    /// </summary>
    protected int doublePowerupCollected;
    protected int tb1PowerupCollected;

    /// <summary>
    /// levelCompleted gates most checks, so avoidance goals such as never landing on a box can't
    /// pass before LevelCompleted is called. The other three are sticky flags that stay true until
    /// Reset.
    /// </summary>
    protected bool levelCompleted;
    protected bool wasUnderground;
    protected bool landedOnABox;
    protected bool landedOnASprett;

    /// <summary>
    /// Both arrays have exactly three slots, one per achievement. The texts are filled by subclass
    /// constructors and the results by CheckAchievements.
    /// </summary>
    protected string[] achievementTexts = new string[3];
    protected bool[] achievementAccomplishments = new bool[3];

    /// <summary>
    /// The base constructor runs before a subclass constructor body. Reset therefore clears the
    /// tallies first, and the subclass's text assignments then land on the already-created
    /// achievementTexts array.
    /// </summary>
    protected LevelAchievements() {
        Reset();
    }

    /// <summary>
    /// All three overrides are evaluated and stored on every call, even when an earlier one is
    /// true, so the array reflects the latest tallies. The return only says whether at least one
    /// passed. Example for W1L0: 6 jumps, a box landing, fewer than three stars for the second
    /// ninja and a completed level give [true, false, false] and return true.
    /// </summary>
    public bool CheckAchievements() {
        this.achievementAccomplishments[0] = FirstAchievementAccomplished();
        this.achievementAccomplishments[1] = SecondAchievementAccomplished();
        this.achievementAccomplishments[2] = ThirdAchievementAccomplished();
        return this.achievementAccomplishments[0] || this.achievementAccomplishments[1] || this.achievementAccomplishments[2];
    }

    /// <summary>
    /// Returns the live internal array rather than a copy, so a caller that changes an element
    /// alters the texts this object keeps.
    /// </summary>
    public string[] GetAchievementTexts() {
        return this.achievementTexts;
    }

    /// <summary>
    /// Also returns the live array, but Reset swaps in a new one. An array obtained before Reset
    /// keeps its old results and won't see later checks.
    /// </summary>
    public bool[] GetAchievementAccomplishments() {
        return this.achievementAccomplishments;
    }

    public void Reset() {
        // A fresh array replaces the old one instead of clearing it. achievementTexts is left
        // untouched, so the descriptions set in the constructor survive repeated resets.
        achievementAccomplishments = new bool[3];
        this.firstNinjaStars = 0;
        this.secondNinjaStars = 0;
        this.firstNinjaJumps = 0;
        this.secondNinjaJumps = 0;
        this.firstNinjaDoubleJumps = 0;
        this.secondNinjaDoubleJumps = 0;
        this.firstNinjaGhosts = 0;
        this.secondNinjaGhosts = 0;
        this.doublePowerupCollected = 0;
        this.tb1PowerupCollected = 0;
        this.levelCompleted = false;
        this.wasUnderground = false;
        this.landedOnABox = false;
        this.landedOnASprett = false;
    }

    /// <summary>
    /// Event reporters. The three boolean ones only set true, so calling them again changes
    /// nothing. The counting ones add one per call, so each event must be reported exactly once to
    /// keep exact-count checks such as W1L0's six jumps correct.
    /// </summary>
    public void WasUnderground() {
        this.wasUnderground = true;
    }

    public void LandedOnABox() {
        this.landedOnABox = true;
    }

    public void LandedOnASprett() {
        this.landedOnASprett = true;
    }

    public void StarCollectedByFirstNinja() {
        this.firstNinjaStars++;
    }

    public void StarCollectedBySecondNinja() {
        this.secondNinjaStars++;
    }

    public void FirstNinjaJumped() {
        this.firstNinjaJumps++;
    }

    public void SecondNinjaJumped() {
        this.secondNinjaJumps++;
    }

    public void FirstNinjaDoubleJumped() {
        this.firstNinjaDoubleJumps++;
    }

    public void SecondNinjaDoubleJumped() {
        this.secondNinjaDoubleJumps++;
    }

    public void GhostCollectedByFirstNinja() {
        this.firstNinjaGhosts++;
    }

    public void GhostCollectedBySecondNinja() {
        this.secondNinjaGhosts++;
    }

    public void DoublePowerupCollected() {
        this.doublePowerupCollected++;
    }

    public void TwoB1Collected() {
        this.tb1PowerupCollected++;
    }

    /// <summary>
    /// Most overrides return false until this has been called, whatever the tallies say.
    /// </summary>
    public void LevelCompleted() {
        this.levelCompleted = true;
    }

    /// <summary>
    /// Each override answers from the tallies alone. CheckAchievements calls them in index order 0,
    /// 1, 2, and each result pairs with the text at the same index.
    /// </summary>
    public abstract bool FirstAchievementAccomplished();
    public abstract bool SecondAchievementAccomplished();
    public abstract bool ThirdAchievementAccomplished();
}

/// <summary>
/// Fallback set: no ghost pickups by either ninja, all three stars for the first ninja, and all
/// three stars for the second ninja.
/// </summary>
public class DefaultLevelAchievements : LevelAchievements {
    public DefaultLevelAchievements() : base() {
        // The two fetched strings are joined with no separator, so any spacing must come from the
        // localized texts themselves.
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementWithoutPickup") + LocalizationManager.GetString("PowerupGhost");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementFirstNinjaAllStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        return (firstNinjaGhosts + secondNinjaGhosts == 0) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        // Unlike the first check, this check and the third ignore levelCompleted. Collecting the
        // third star makes them true even before LevelCompleted is called.
        return (firstNinjaStars == 3);
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3);
    }
    
}

public class W1L0LevelAchievements : LevelAchievements {
    public W1L0LevelAchievements() : base() {
        // Replace swaps every capital X in the fetched text for the target, so the text must carry
        // X only as its placeholder. The number must match the literal in
        // FirstAchievementAccomplished.
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "6");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementNoBoxLanding");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        // The total across both ninjas must be exact: 4 plus 2 jumps passes, while 7 jumps fails
        // just as 5 does.
        return (firstNinjaJumps +  secondNinjaJumps == 6) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        // True only if no box landing was reported during this attempt and the level was
        // completed.
        return (!landedOnABox) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

public class W1L1LevelAchievements : LevelAchievements {
    public W1L1LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "10");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementNoBoxLanding");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        // Same rules as W1L0, with a target of exactly ten jumps. This literal and the one in the
        // constructor's text must be changed together.
        return (firstNinjaJumps +  secondNinjaJumps == 10) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (!landedOnABox) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

public class W1L2LevelAchievements : LevelAchievements {
    public W1L2LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementNoDoubleJumps");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementFirstNinjaAllStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    /// <summary>
    /// Both ninjas must finish with zero double jumps. Single jumps are not limited.
    /// </summary>
    public override bool FirstAchievementAccomplished() {
        return (firstNinjaDoubleJumps == 0) && (secondNinjaDoubleJumps == 0) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaStars == 3) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

/// <summary>
/// Uses the same kinds of check as other levels in a different order: index 0 is the second ninja's
/// stars and index 2 the nine-jump total, matching the text order set below.
/// </summary>
public class W1L3LevelAchievements : LevelAchievements {
    public W1L3LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementWithoutPickup") + LocalizationManager.GetString("PowerupGhost");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "9");
    }

    public override bool FirstAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaGhosts + secondNinjaGhosts == 0) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (firstNinjaJumps + secondNinjaJumps == 9) && levelCompleted;
    }
}

public class W1L4LevelAchievements : LevelAchievements {
    public W1L4LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementNoBoxLanding");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "10");
    }

    /// <summary>
    /// Checks box landings first and an exact ten-jump total last.
    /// </summary>
    public override bool FirstAchievementAccomplished() {
        return (!landedOnABox) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (firstNinjaJumps + secondNinjaJumps == 10) && levelCompleted;
    }
}

public class W1L5LevelAchievements : LevelAchievements {
    public W1L5LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementNoBoxLanding");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "18");
    }

    public override bool FirstAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (!landedOnABox) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        // Needs an exact total of 18 jumps, so 19 fails.
        return (firstNinjaJumps + secondNinjaJumps == 18) && levelCompleted;
    }
}

public class W1L6LevelAchievements : LevelAchievements {
    public W1L6LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementJumpXTimesPlus").Replace("X", "40");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementFirstNinjaAllStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        // Strictly greater than 40, unlike the exact-count checks of other levels: 40 jumps fails
        // and 41 passes.
        return (firstNinjaJumps + secondNinjaJumps > 40) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaStars == 3) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

public class W1L7LevelAchievements : LevelAchievements {
    public W1L7LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementNoStars");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementNoDoubleJumps");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "16");
    }

    public override bool FirstAchievementAccomplished() {
        // Any star collected by either ninja fails this check.
        return (firstNinjaStars == 0) && (secondNinjaStars == 0) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaDoubleJumps == 0) && (secondNinjaDoubleJumps == 0) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (firstNinjaJumps + secondNinjaJumps == 16) && levelCompleted;
    }
}

public class W2L1LevelAchievements : LevelAchievements {
    public W2L1LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementNoMushrooms");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "14");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        // landedOnASprett is a sticky flag, so a single landing of that kind fails this check for
        // the rest of the attempt.
        return (!landedOnASprett) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaJumps + secondNinjaJumps == 14) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

public class W2L2LevelAchievements : LevelAchievements {
    public W2L2LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementWithoutPickup") + LocalizationManager.GetString("PowerupGhost");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "6");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        return (firstNinjaGhosts + secondNinjaGhosts == 0) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        // Exactly six jumps across both ninjas.
        return (firstNinjaJumps + secondNinjaJumps == 6) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

public class W2L3LevelAchievements : LevelAchievements {
    public W2L3LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementWithoutPickup") + LocalizationManager.GetString("PowerupGhost");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "9");
        // 2 replaces X and 1 replaces Y, matching the second and first ninja's targets in
        // ThirdAchievementAccomplished.
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaXStarsFirstNinjaYStars").Replace("X", "2").Replace("Y", "1");
    }

    public override bool FirstAchievementAccomplished() {
        return (firstNinjaGhosts + secondNinjaGhosts == 0) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaJumps + secondNinjaJumps == 9) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        // Needs an exact split: the second ninja must hold two stars and the first exactly one.
        // Splits of 3 and 0, or 2 and 2, fail.
        return (secondNinjaStars == 2) && (firstNinjaStars == 1) && levelCompleted;
    }
}

public class W2L4LevelAchievements : LevelAchievements {
    public W2L4LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementNoMushrooms");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementFirstNinjaAllStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        return (!landedOnASprett) && levelCompleted;
    }

    /// <summary>
    /// The first ninja's three stars and the second ninja's three are scored separately, so either
    /// can pass alone.
    /// </summary>
    public override bool SecondAchievementAccomplished() {
        return (firstNinjaStars == 3) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

public class W2L5LevelAchievements : LevelAchievements {
    public W2L5LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementWasNotUnderground");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "12");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        // wasUnderground is never cleared before Reset, so one trip below fails this check.
        return (!wasUnderground) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaJumps + secondNinjaJumps == 12) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        // Requires all three stars for the second ninja while the first has collected none. Any
        // star by the first ninja fails it.
        return (secondNinjaStars == 3) && (firstNinjaStars == 0) && levelCompleted;
    }
}

public class W2L6LevelAchievements : LevelAchievements {
    public W2L6LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementWasNotUnderground");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "20");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaXStarsFirstNinjaYStars").Replace("X", "2").Replace("Y", "1");
    }

    public override bool FirstAchievementAccomplished() {
        return (!wasUnderground) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        // Exactly 20 jumps across both ninjas.
        return (firstNinjaJumps + secondNinjaJumps == 20) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 2) && (firstNinjaStars == 1) && levelCompleted;
    }
}

public class W2L7LevelAchievements : LevelAchievements {
    public W2L7LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementWasNotUnderground");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementNoStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        return (!wasUnderground) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        // Both star counts must stay zero, so this check and the third, which needs three stars
        // for the second ninja, can never pass in the same attempt.
        return (secondNinjaStars == 0) && (firstNinjaStars == 0) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

public class W2L8LevelAchievements : LevelAchievements {
    public W2L8LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementWasNotUnderground");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementNoStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaXStarsFirstNinjaYStars").Replace("X", "2").Replace("Y", "1");
    }

    public override bool FirstAchievementAccomplished() {
        return (!wasUnderground) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        // As in W2L7, the no-stars check and the 2-and-1 star split exclude each other, so at most
        // two of the three can pass together.
        return (secondNinjaStars == 0) && (firstNinjaStars == 0) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 2) && (firstNinjaStars == 1) && levelCompleted;
    }
}

public class W3L1LevelAchievements : LevelAchievements {
    public W3L1LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementJumpXTimes").Replace("X", "6");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementFirstNinjaAllStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        // Exactly six jumps, the same target as W1L0.
        return (firstNinjaJumps + secondNinjaJumps == 6) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaStars == 3) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}

/// <summary>
/// The first check requires every pickup counter to be zero as well as completion. The star checks
/// at indexes 1 and 2 therefore can't pass alongside it.
/// </summary>
public class W3L2LevelAchievements : LevelAchievements {
    public W3L2LevelAchievements() : base() {
        achievementTexts[0] = LocalizationManager.GetString("LevelAchievementNoPowerupsNoStars");
        achievementTexts[1] = LocalizationManager.GetString("LevelAchievementFirstNinjaAllStars");
        achievementTexts[2] = LocalizationManager.GetString("LevelAchievementLastNinjaAllStars");
    }

    public override bool FirstAchievementAccomplished() {
        // Fails on any star, ghost, double or tb1 powerup pickup.
        return (firstNinjaStars == 0) && (secondNinjaStars == 0) && (firstNinjaGhosts == 0) && (secondNinjaGhosts == 0) && (doublePowerupCollected == 0) && (tb1PowerupCollected == 0) && levelCompleted;
    }

    public override bool SecondAchievementAccomplished() {
        return (firstNinjaStars == 3) && levelCompleted;
    }

    public override bool ThirdAchievementAccomplished() {
        return (secondNinjaStars == 3) && levelCompleted;
    }
}
