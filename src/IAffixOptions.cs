/// <summary>
/// Affix text and AffixMode pair, read by FileRenamer to trim base names.
/// </summary>
public interface IAffixOptions
{
    void Affix(string value);
    void AffixMode(AffixMode value);
    string Affix();
    AffixMode AffixMode();
}
