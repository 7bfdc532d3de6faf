/// <summary>
/// Enumerates ten visual themes, with Bar1 as zero and the rest counting up by one.
/// </summary>
public enum Theme
{
    Bar1 = 0,
    Bar2,
    Bar3,
    Medieval,
    Horror,
    Medieval2,
    Scifi,
    Heart,
    Cyber,
    Fantasy,
}
