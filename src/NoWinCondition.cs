/// <summary>
/// Win condition under which CheckWin and CheckLoss both always return false.
/// </summary>
public class NoWinCondition : IWinCondition
{
    public bool CheckWin()
    {
        return false;
    }
    
    public bool CheckLoss()
    {
        return false;
    }
}
