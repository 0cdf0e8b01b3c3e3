/// <summary>
/// Ways a monster can move, one value per movement style.
/// </summary>
public enum MonsterMoveType
{
    Fly,
    Walk,
    Hoover
}
