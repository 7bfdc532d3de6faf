/// <summary>
/// Enumerates font choices; factDefault is zero and the others count up by one.
/// </summary>
public enum FontNames
{
    factDefault = 0,
    Platformer,
    Horror,
    Modern,
    Plastic,
    Retro
}
