/*
 * Code-behind for a warning window: the caller sets the message text, and the OK button closes the
 * window.
 */
using System.Windows;

namespace Solredex.CC.PromptAppWindow
{
    /// <summary>
    /// WarningWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WarningWindow : Window
    {
        #region Constructors

        public WarningWindow()
        {
            InitializeComponent();

            // This is wired after InitializeComponent because bnt_Ok exists only once the XAML has
            // loaded.
            bnt_Ok.Click += new RoutedEventHandler(bnt_Ok_Click);
        }

        #endregion

        #region Methods

        /// <summary>
        /// 设置提示内容
        /// </summary>
        /// <param name="text"></param>
        public void SetWarningText(string text)
        {
            // This may be called before the window is shown, since the text block is built in the
            // constructor.
            this.txt_Warning.Text = text;
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Ok_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
