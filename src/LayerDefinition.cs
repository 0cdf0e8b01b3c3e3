/// <summary>
/// Physics layers compared against gameObject.layer, cast to int. The numbers are LayerType's and
/// the engine's layer names: 10 "GroundCollision", 12 "Playable", 13 "InvisiblePlayable", 19 "Boing".
/// </summary>
public enum LayerDefinition
{
	GroundCollision = LayerType.GROUND,
	Playable = LayerType.ENEMY,
	InvisiblePlayable = 13,
	Boing = LayerType.BOING
}
