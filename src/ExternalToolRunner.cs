/*
 * Launches a given executable in a hidden window once per file and blocks until it exits. Its
 * arguments are formatted from the options' tool path and the file's name parts.
 */
using System;
using System.Diagnostics;
using System.IO;

public sealed class ExternalToolRunner : IExternalToolRunner
{
    /// <summary>
    /// The same Process and ProcessStartInfo serve every Run; each call replaces Arguments before
    /// starting.
    /// </summary>
    Process process;

    ProcessStartInfo startInfo;

    public ExternalToolRunner(string fileName)
    {
        bool fileNameMissing = fileName == null;
        if (fileNameMissing)
        {
            throw new ArgumentNullException(StringDecryptor.GetString(1198731397));
        }

        process = new Process();
        startInfo = new ProcessStartInfo();
        startInfo.WindowStyle = ProcessWindowStyle.Hidden;
        startInfo.FileName = fileName;
    }

    public void Run(FileInfo file, IRenameOptions options)
    {
        string baseName;
        bool fileMissing = file == null;
        if (fileMissing)
        {
            throw new ArgumentNullException(StringDecryptor.GetString(1198731408));
        }

        bool optionsMissing = options == null;
        if (optionsMissing)
        {
            throw new ArgumentNullException(StringDecryptor.GetString(1198731499));
        }

        // The base name is the file name minus its last extension, so "a.b.txt" gives "a.b". The
        // format receives tool path, base name, directory and full name as arguments 0 to 3.
        baseName = file.Name.Substring(0, file.Name.Length - file.Extension.Length);
        startInfo.Arguments = string.Format(StringDecryptor.GetString(1198731494), options.ToolPath(), baseName, file.DirectoryName, file.Name);
        process.StartInfo = startInfo;
        process.Start();
        process.WaitForExit();
    }
}
