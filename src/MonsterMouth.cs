/// <summary>
/// A monster's mouth; its extra animation is the laugh on the loss screen.
/// </summary>
public class MonsterMouth : MonsterFacePart
{
}
