/*
 * Shows a waiting dialog that uses the application logo as its icon. It can be dragged by pressing
 * the left mouse button anywhere on it, and its title-bar buttons either minimize it or close it
 * with a false dialog result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Solredex.CC.DigitalHelper;
using System.IO;
using Solredex.CC.AppResource.Properties;

namespace Solredex.CC.LoginWindow
{
    /// <summary>
    /// WaitWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WaitWindow : Window
    {
        #region Constructors

        public WaitWindow()
        {
            InitializeComponent();

            // The logo is written to a memory stream, which ImageConvert uses to set the window
            // icon.
            MemoryStream ms = new MemoryStream();
            Solredex.CC.AppResource.Properties.Resources.Logo.Save(ms);
            ImageConvert.SetWindowIcon(this, ms);

            this.MouseDown += new MouseButtonEventHandler(WaitWindow_MouseDown);
            bnt_Minimize.Click += new RoutedEventHandler(bnt_Minimize_Click);
            bnt_Close.Click += new RoutedEventHandler(bnt_Quit_Click);
        }

        #endregion

        #region Methods

        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, so this check keeps other buttons from
            // raising an exception.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// 退出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
            // This only works when the window was opened with ShowDialog. It closes the window and
            // makes ShowDialog return false.
            DialogResult = false;
        }

        /// <summary>
        /// 最小化窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Minimize_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        #endregion
    }
}
