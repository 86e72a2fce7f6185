/*
 * Loads the program icon from a resource embedded in this assembly, building a new Icon on every
 * read.
 */
using System.Drawing;
using System.IO;

namespace Solredex.CC.AppResource.Properties
{
    /// <summary>
    /// 程序资源
    /// </summary>
    public static class Resources
    {
        #region Properties

        /// <summary>
        /// 程序图标（Properties\Logo.ico）
        /// </summary>
        public static Icon Logo
        {
            get
            {
                // The resource name must match the embedded file's full namespace path, or the
                // stream comes back null.
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("Solredex.CC.AppResource.Properties.Logo.ico"))
                {
                    return new Icon(stream);
                }
            }
        }

        #endregion
    }
}
