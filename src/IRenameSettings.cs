/// <summary>
/// Settings that FileRenamer reads. A null AffixOptions or CaseOptions skips that step, and a null
/// ExtensionOptions keeps the original extension.
/// </summary>
public interface IRenameSettings
{
    void SetAffix(string value);
    void SetAffixOptions(IAffixOptions value);
    void SetExtensionOptions(IExtensionOptions value);
    void SetCaseOptions(ICaseOptions value);
    void SetPatternSource(IPatternSource value);
    void SetReplaceUnderscores(bool value);
    bool ReplaceUnderscores();
    void ReplaceUnderscores(bool value);
    string Affix();
    IAffixOptions AffixOptions();
    IExtensionOptions ExtensionOptions();
    ICaseOptions CaseOptions();
}
