using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Solredex.CC.DigitalHelper
{
    /// <summary>
    /// 图像转换
    /// </summary>
    public static class ImageConvert
    {
        #region Methods

        /// <summary>
        /// 用流中的图标设置窗口图标
        /// </summary>
        /// <param name="window">窗口</param>
        /// <param name="stream">图标流</param>
        public static void SetWindowIcon(Window window, Stream stream)
        {
            // Decoding starts at the current position, so a stream that was just written or read
            // must be rewound first.
            stream.Position = 0;
            // OnLoad decodes the whole image now, so the caller may close the stream once this
            // returns.
            window.Icon = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }

        #endregion
    }
}
