/// <summary>
/// Checks separately whether the win and the loss conditions are met.
/// </summary>
public interface IWinCondition 
{
    bool CheckWin();
    bool CheckLoss();
}
