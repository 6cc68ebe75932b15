/// <summary>
/// An enum of map particle kinds, holding only UnlockEffect.
/// </summary>
public enum MapParticleType
{
	UnlockEffect = 0
}
