/// <summary>
/// A monster's eye; its extra animation is the laugh on the loss screen.
/// </summary>
public class MonsterEye : MonsterFacePart
{
}
