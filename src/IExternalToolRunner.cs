using System.IO;

/// <summary>
/// Runs an external program for one file, using the options' tool path.
/// </summary>
public interface IExternalToolRunner
{
    void Run(FileInfo file, IRenameOptions options);
}
