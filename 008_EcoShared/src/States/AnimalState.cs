/*
 * Byte-sized animal states in three numeric bands: land states count up from zero, swimming states
 * start at 64, and lying states start at 128.
 */
namespace Eco.Shared.States
{
    public enum AnimalState : byte
    {
        Dead = 0,
        Idle = Dead + 1,
        Wander = Idle + 1,
        Flee = Wander + 1,
        Debug = Flee + 1,
        Dieing = Debug + 1,
        LookingForFood = Dieing + 1,
        AlertIdle = LookingForFood + 1,
        Eating = AlertIdle + 1,
        WanderHome = Eating + 1,
        AttackPrey = WanderHome + 1,
        Growl = AttackPrey + 1,
        Walk = Growl + 1,
        Run = Walk + 1,
        Eat = Run + 1,
        Attack = Eat + 1,
        Play = Attack + 1,
        ContinuedPlay = Play + 1,
        /// <summary>
        /// The land band ends at ContinuedPlay, which is 17, so swimming states run from 64 to Swim
        /// at 69.
        /// </summary>
        SurfaceSwimming = 64,
        Diving = SurfaceSwimming + 1,
        FloatingIdle = Diving + 1,
        SwimmingIdle = FloatingIdle + 1,
        FloatingEating = SwimmingIdle + 1,
        Swim = FloatingEating + 1,
        /// <summary>
        /// Lying states run from 128 to Hiding at 132, which stays within byte range.
        /// </summary>
        LyingDown = 128,
        AlertLying = LyingDown + 1,
        Sleeping = AlertLying + 1,
        WakingUp = Sleeping + 1,
        Hiding = WakingUp + 1
    }
}
