/// <summary>
/// Offers two text indication choices: Value as zero and Sectors as one.
/// </summary>
public enum TextIndicationType {
    Value,
    Sectors,
}
