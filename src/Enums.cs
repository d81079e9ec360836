/*
 * Defines small enumerations for item kinds, player stats, projectile kinds and team sides.
 */
using UnityEngine;

public enum ItemType {
    Buddy,
    Weapon,
}


public enum PlayerStat {
    Health,
    Speed,
    Damage,
    Attack,
}

public enum ProjectileType {
    Snowball,
    Coal,
    NoseDart,
    SmallIceSpike,
    LargeIceSpike,
}

public enum Team {
    Player,
    Enemy,
}
