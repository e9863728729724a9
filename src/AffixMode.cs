/// <summary>
/// What FileRenamer does with the first match of the affix text.
/// </summary>
public enum AffixMode
{
    KeepFrom,
    KeepUntil,
    Remove
}
