/// <summary>
/// A single CaseMode that selects how FileRenamer changes a base name.
/// </summary>
public interface ICaseOptions
{
    CaseMode Mode();
    void Mode(CaseMode value);
}
