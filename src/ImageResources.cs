using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[DebuggerNonUserCode]
internal sealed class ImageResources
{
    static ResourceManager resourceManager;

    static CultureInfo culture;

    internal ImageResources()
    {
    }

    internal static ResourceManager ResourceManager()
    {
        bool missing = resourceManager == null;
        ResourceManager result;
        if (missing)
        {
            result = (resourceManager = new ResourceManager(StringDecryptor.GetString(1198731312), typeof(ImageResources).Assembly));
        }
        else
        {
            result = resourceManager;
        }

        return result;
    }

    internal static CultureInfo Culture()
    {
        CultureInfo result = culture;
        return result;
    }

    internal static void Culture(CultureInfo value)
    {
        culture = value;
    }

    internal static Bitmap GetBitmapOne()
    {
        object resource = ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731275), ImageResources.culture);
        Bitmap result = (Bitmap)resource;
        return result;
    }

    internal static Bitmap GetBitmapTwo()
    {
        object resource = ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731366), ImageResources.culture);
        Bitmap result = (Bitmap)resource;
        return result;
    }

    internal static Bitmap GetBitmapThree()
    {
        object resource = ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731344), ImageResources.culture);
        Bitmap result = (Bitmap)resource;
        return result;
    }

    internal static Bitmap GetBitmapFour()
    {
        object resource = ImageResources.ResourceManager().GetObject(StringDecryptor.GetString(1198731402), ImageResources.culture);
        Bitmap result = (Bitmap)resource;
        return result;
    }
}
