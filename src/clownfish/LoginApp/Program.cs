// 启动程序：代替客户端主程序（不在本项目内）显示登陆窗口与等待窗口，不做登陆。
using System;
using Solredex.CC.LoginModel;
using Solredex.CC.LoginWindow;

namespace Solredex.CC.LoginApp
{
    /// <summary>
    /// 登陆窗口启动程序
    /// </summary>
    public static class Program
    {
        #region Methods

        /// <summary>
        /// 程序入口
        /// </summary>
        [STAThread]
        public static void Main()
        {
            LoginWindow.LoginWindow lw = new LoginWindow.LoginWindow();
            // Set before ShowDialog so the entry is already in config for the whole time the
            // dialog is open.
            lw.config["ApplicationDocumentPath"] = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            // Only a true result goes on; false or null ends the program without a wait window.
            if (lw.ShowDialog() == true)
            {
                //主程序在此用 LoginData 登陆该账号，登陆不在本项目内
                LoginRecord lr = (LoginRecord)lw.config["LoginData"];
                // The cast above throws unless LoginData holds a LoginRecord, so a true result
                // must come with that entry set.
                WaitWindow ww = new WaitWindow();
                ww.Title = lr.UserAccount;
                ww.ShowDialog();
            }
        }

        #endregion
    }
}
