using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ErrorMessages
{
    static ResourceManager resourceManager;

    static CultureInfo culture;

    internal ErrorMessages()
    {
    }

    internal static ResourceManager ResourceManager()
    {
        bool missing = resourceManager == null;
        if (missing)
        {
            resourceManager = new ResourceManager(StringDecryptor.GetString(1198734367), typeof(ErrorMessages).Assembly);
        }

        return resourceManager;
    }

    internal static CultureInfo Culture()
    {
        return culture;
    }

    internal static void Culture(CultureInfo value)
    {
        culture = value;
    }

    internal static string Message()
    {
        return ErrorMessages.ResourceManager().GetString(StringDecryptor.GetString(1198734442), ErrorMessages.culture);
    }
}
