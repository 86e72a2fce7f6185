using System;
using Solredex.CC.LoginModel;
using Solredex.CC.LoginWindow;

namespace Solredex.CC.LoginApp
{
    /// <summary>
    /// 启动登陆窗口，代替客户端主程序显示登陆及等待窗口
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
            lw.config["ApplicationDocumentPath"] = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            if (lw.ShowDialog() == true)
            {
                //主程序在此用 LoginData 登陆该账号，登陆不在本项目内
                LoginRecord lr = (LoginRecord)lw.config["LoginData"];
                WaitWindow ww = new WaitWindow();
                ww.Title = lr.UserAccount;
                ww.ShowDialog();
            }
        }

        #endregion
    }
}
