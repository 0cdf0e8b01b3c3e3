/*
 * Names one sound effect channel per value, for rolling, collisions, explosions, monsters and
 * pebbles.
 */
using UnityEngine;

public enum SoundEffectChannels
{
    StartRolling,
    Rolling,
    PebbleCollision,
    PebbleCollision_OtherPebble,
    ProjectileBreak,
    AttachmentBlowOff,
    Explosion,
    LaunchSound,
    DescendSound,
    TaftSound,
    BoingSound,
    SpeedFlowerBoostSound,
    Pickup,
    Swipe,
    Others,
    MonsterKilled,
    MonsterDeath,
    MonsterHit,
    MonsterLaugh,
    MonsterTalk,
    PebbleTalk,
    PebbleCelebrate,
    Open,
    /// <summary>
    /// Placed last, so its integer value, 23, equals the number of channels before it.
    /// </summary>
    Count
}
