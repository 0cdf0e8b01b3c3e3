/// <summary>
/// Monster ranks: an ordinary monster, a prince or a king.
/// </summary>
public enum MonsterType 
{
    Normal,
    Prince,
    King
}
