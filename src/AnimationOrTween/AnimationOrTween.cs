/*
 * Play direction and enable/disable choices; Direction and DisableCondition use -1, 0 and 1 as
 * signs.
 */
namespace AnimationOrTween {
    public enum Direction {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }

    public enum DisableCondition {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }

    public enum EnableCondition {
        DoNothing,
        EnableThenPlay
    }
}
