namespace ImageSnipperV2
{
    using System;
    using System.IO;

    /// <summary>
    /// Hands out the control templates embedded beside the code: Themes/{type name}.xaml.
    /// </summary>
    public static class ResourceHelper
    {
        public static string GetTemplate(Type type)
        {
            using (var reader = new StreamReader(typeof(ResourceHelper).Assembly.GetManifestResourceStream("Themes/" + type.Name + ".xaml")))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
