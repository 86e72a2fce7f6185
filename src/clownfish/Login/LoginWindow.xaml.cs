/*
 * Runs the sign-in dialog: the account box lists saved accounts from a local record store, the
 * status box offers online or hidden, and the login button checks the input before handing a
 * LoginRecord back to the caller. Data moves through the shared config dictionary. The caller must
 * put "ApplicationDocumentPath" there before the window loads, and after ShowDialog returns true
 * it reads the result from "LoginData". Gray placeholder text is shown in the account combo box
 * and in a plain text box that sits over the password box. The focus handlers swap these
 * placeholders in and out and hide the error panels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Solredex.CC.LoginService;
using Solredex.CC.LoginModel;
using Solredex.CC.Protocols;
using Solredex.CC.PromptAppWindow;
using System.Diagnostics;
using System.Collections.Specialized;
using Solredex.CC.RegistryHelper;
using System.IO;
using Solredex.CC.DigitalHelper;
using Solredex.CC.AppResource.Properties;

namespace Solredex.CC.LoginWindow
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        #region Fields

        /// <summary>
        /// Shared with the code that opens the window. The Loaded handler reads
        /// "ApplicationDocumentPath" from it, and a successful login writes "LoginData" to it.
        /// </summary>
        public HybridDictionary config = new HybridDictionary(); 

        /// <summary>
        /// 本地账号记录对象
        /// </summary>
        private LoginRecordDAL lrdal;

        /// <summary>
        /// 本地账号记录集合
        /// </summary>
        private ObservableCollection<LoginRecord> LoginRecordList;

        #endregion

        #region Methods

        /// <summary>
        /// 默认构造
        /// </summary>
        public LoginWindow()
        {
            // Must run first, because the handlers below refer to controls that
            // InitializeComponent creates.
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(LoginWindow_Loaded);
            this.MouseDown += new MouseButtonEventHandler(Window_MouseDown);

            bnt_Login.Click += new RoutedEventHandler(bnt_Login_Click);
            bnt_Quit.Click += new RoutedEventHandler(bnt_Quit_Click);
            bnt_Minimize.Click += new RoutedEventHandler(bnt_Minimize_Click);
            // The title-bar close button shares the Quit handler, so both end the dialog with a
            // false result.
            bnt_Close.Click += new RoutedEventHandler(bnt_Quit_Click);

            // Only two statuses are offered. Each holds the numeric ActiveStatus value that
            // LoginStatusShow matches and that goes into the returned record.
            List<LoginStatus> lslist = new List<LoginStatus>();
            lslist.Add(new LoginStatus() { Loginstatus = (int)ActiveStatus.OnLine, LoginStatusName = "在线", LoginStatusBrush = this.Resources["OnlineBrush"] as ImageBrush });
            lslist.Add(new LoginStatus() { Loginstatus = (int)ActiveStatus.Hidden, LoginStatusName = "隐身", LoginStatusBrush = this.Resources["StealthBrush"] as ImageBrush });

            this.cbox_State.ItemsSource = lslist;
            // Index 0 is Online, which is the default before any saved record is applied.
            this.cbox_State.SelectedIndex = 0;
        }

        /// <summary>
        /// 拖动窗口移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so other buttons are ignored here.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        /// <summary>
        /// 窗口设置信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The logo resource is written into a memory stream so ImageConvert can turn it into
            // the window icon.
            MemoryStream ms = new MemoryStream();
            Solredex.CC.AppResource.Properties.Resources.Logo.Save(ms);
            ImageConvert.SetWindowIcon(this, ms);

            //加载账号密码记录
            LoginRecordList = LoadLoginRecord((string)this.config["ApplicationDocumentPath"]);
            this.cbox_Account.ItemsSource = LoginRecordList;
            // With no saved accounts, the real password box is hidden and the gray text box stands
            // in as its placeholder.
            if (LoginRecordList.Count <= 0)
            {
                this.cbox_State.SelectedIndex = 0;
                this.passwordBox.Visibility = Visibility.Hidden;
                this.txt_passwordBox.Visibility = Visibility.Visible;
                this.txt_passwordBox.Text = "请输入密码";

                this.txt_passwordBox.Foreground = new SolidColorBrush(Colors.Gray);

            }
            else
            {
                // Selecting the first record also raises SelectionChanged, which fills in that
                // account's saved password.
                this.cbox_Account.SelectedIndex = 0;
                LoginStatusShow(LoginRecordList[0].LoginStatus);
                this.ckBox_RememberPassWord.IsChecked = LoginRecordList[0].Isrp == 1 ? true : false;

                this.cbox_Account.Foreground = new SolidColorBrush(Colors.Black);
                this.passwordBox.Visibility = Visibility.Visible;
                this.txt_passwordBox.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 登陆事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Login_Click(object sender, RoutedEventArgs e)
        {
            // The gray placeholder text counts as an empty account, because the box's Text
            // property holds it.
            if (this.cbox_Account.Text.Trim() == "请输入账号" || string.IsNullOrEmpty(this.cbox_Account.Text.Trim()))
            {
                this.grid_accountMes.Visibility = Visibility.Visible;
                this.txt_accountMes.Text = "请输入账号";
                return;
            }
            // Lengths are checked after trimming. For example, " abcd " trims to 4 characters and
            // is rejected as an invalid account.
            if (this.cbox_Account.Text.Trim().Length < 5)
            {
                this.grid_accountMes.Visibility = Visibility.Visible;
                this.txt_accountMes.Text = "请输入正确的账号";
                return;
            }
            if (this.passwordBox.Password.Trim().Length <= 0)
            {
                this.grid_accountPas.Visibility = Visibility.Visible;
                this.txt_accountPas.Text = "密码不能为空";
                return;
            }
            else
            {
                // For example, a password of "12345 " trims to 5 characters, which is under the
                // 6-character minimum.
                if (this.passwordBox.Password.Trim().Length < 6)
                {
                    this.grid_accountPas.Visibility = Visibility.Visible;
                    this.txt_accountPas.Text = "密码长度不正确！";
                    return;
                }
            }
            RegistryHelper.RegistryProvider reghelp = new RegistryHelper.RegistryProvider();
            // If a registry value named after the account already exists, the account counts as
            // signed in already. A warning is shown and the dialog stays open.
            if (reghelp.GetRegValue("SOFTWARE\\Mycc\\Record", this.cbox_Account.Text.Trim()) != null)
            {
                WarningWindow ww = new WarningWindow();
                ww.Owner = this;
                ww.SetWarningText("账号 " + this.cbox_Account.Text.Trim() + "重复登录！");
                ww.ShowDialog();
                return;
            }

            // Name and avatar are left empty here. The password is stored trimmed, and Isrp is 1
            // when "remember password" is ticked and 0 otherwise.
            LoginRecord lr = new LoginRecord()
            {
                UserName = "",
                AvatarImageUrl = "",
                UserAccount = this.cbox_Account.Text.Trim(),
                PassWord = this.passwordBox.Password.Trim(),
                Isrp = ckBox_RememberPassWord.IsChecked == true ? 1 : 0,
                LoginStatus = (cbox_State.SelectedItem as LoginStatus).Loginstatus
            };
            this.config["LoginData"] = lr;

            // Setting DialogResult closes the dialog and makes the caller's ShowDialog return
            // true, after which the caller can read "LoginData".
            DialogResult = true;
        }

        /// <summary>
        /// 退出应用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_Quit_Click(object sender, RoutedEventArgs e)
        {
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

        /// <summary>
        /// 加载登陆账号记录
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<LoginRecord> LoadLoginRecord(string path)
        {
            // The DAL is built before the folder exists. The folder is then created if missing,
            // and the table is created only when the database file is absent, so an existing file
            // is left as it is.
            lrdal = new LoginRecordDAL(path + @"\Mycc Files\UserRecord\UserRecord.db");
            if (!Directory.Exists(path + @"\Mycc Files\UserRecord"))
                Directory.CreateDirectory(path + @"\Mycc Files\UserRecord");
            if (!File.Exists(path + @"\Mycc Files\UserRecord\UserRecord.db"))
                lrdal.CreateTable();

            // An empty filter is passed, which asks the DAL for its full list of records.
            return lrdal.GetListArray(string.Empty);
        }

        /// <summary>
        /// 忘记密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtblock_ForgetPassWord_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://203.0.113.10/Register/RetrievePassword");
        }

        /// <summary>
        /// 注册账号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtblock_RegAcc_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://203.0.113.10/Register");
        }

        /// <summary>
        /// 选择账号时加载已保存密码及状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbox_Account_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the typed text matches no saved record. The else branch
            // then clears the password, sets Online and unticks "remember password".
            LoginRecord lr = cbox_Account.SelectedItem as LoginRecord;
            if (lr != null)
            {
                // Looks up the record by account in the bound list. First throws if nothing
                // matches.
                LoginRecord AccRecord = LoginRecordList.First(l => l.UserAccount == lr.UserAccount);
                if (AccRecord != null)
                {
                    this.passwordBox.Password = AccRecord.PassWord;
                    LoginStatusShow(AccRecord.LoginStatus);
                    this.ckBox_RememberPassWord.IsChecked = AccRecord.Isrp == 1 ? true : false;
                }
            }
            else
            {
                this.passwordBox.Password = "";
                LoginStatusShow((int)ActiveStatus.OnLine);
                this.ckBox_RememberPassWord.IsChecked = false;
            }
        }

        /// <summary>
        /// 删除登陆账号记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bnt_LoginRecordDel(object sender, RoutedEventArgs e)
        {
            try
            {
                // The delete button's Tag carries the account string of its row in the drop-down.
                string account = (sender as Button).Tag.ToString();
                LoginRecord lr = LoginRecordList.First(m => m.UserAccount == account);
                LoginRecordList.Remove(lr);

                // The record is removed from the in-memory list before it is deleted by ID from
                // the database. Any exception in these steps is caught and dropped, so the list
                // may change even when the database delete fails.
                lrdal.Delete(lr.ID);
                this.cbox_Account.ItemsSource = LoginRecordList;

            }
            catch (Exception) { }

        }

        /// <summary>
        /// 账户文本框获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbox_Account_GotFocus(object sender, RoutedEventArgs e)
        {
            this.grid_accountMes.Visibility = Visibility.Hidden;
            this.grid_accountPas.Visibility = Visibility.Hidden;
            if (this.cbox_Account.Text == "请输入账号" || this.cbox_Account.Text.Length <= 0)
            {
                // The placeholder is cleared only when no saved account is selected, so text from
                // a chosen account stays.
                if (cbox_Account.SelectedIndex == -1)
                {
                    this.cbox_Account.Text = "";
                    this.cbox_Account.Foreground = new SolidColorBrush(Colors.Black);
                }
            }
        }

        /// <summary>
        /// 账户文本框失去焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbox_Account_LostFocus(object sender, RoutedEventArgs e)
        {
            // Puts the gray placeholder back only when the box is empty and no saved account is
            // selected.
            if (this.cbox_Account.Text.Length <= 0 && cbox_Account.SelectedIndex == -1)
            {
                this.cbox_Account.Text = "请输入账号";
                this.cbox_Account.Foreground = new SolidColorBrush(Colors.Gray);
            }
        }

        /// <summary>
        /// 密码伪装框获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.grid_accountMes.Visibility = Visibility.Hidden;
            this.grid_accountPas.Visibility = Visibility.Hidden;
            // Focus moves to the real password box, which masks its input, and that box is cleared
            // so the user starts fresh.
            this.passwordBox.Visibility = Visibility.Visible;
            this.passwordBox.Password = "";
            this.txt_passwordBox.Visibility = Visibility.Hidden;
            this.passwordBox.Focus();
        }

        /// <summary>
        /// 密码框失去焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void passwordBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty password box is swapped back for the gray placeholder text box.
            if (this.passwordBox.Password.Length <= 0)
            {
                this.passwordBox.Visibility = Visibility.Hidden;
                this.txt_passwordBox.Visibility = Visibility.Visible;
                this.txt_passwordBox.Text = "请输入密码";
                this.txt_passwordBox.Foreground = new SolidColorBrush(Colors.Gray);
            }
        }

        /// <summary>
        /// 密码框获取焦点事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void passwordBox_GotFocus(object sender, RoutedEventArgs e)
        {
            this.grid_accountMes.Visibility = Visibility.Hidden;
            this.grid_accountPas.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// 根据状态设置登陆状态选择框
        /// </summary>
        /// <param name="status"></param>
        private void LoginStatusShow(int status)
        {
            // Every item is checked and the last match becomes the selection. If no item matches,
            // the current selection stays as it was.
            foreach (LoginStatus ls in this.cbox_State.Items)
                if (ls.Loginstatus == status)
                {
                    this.cbox_State.SelectedItem = ls;
                }
        }
        #endregion
    }
}
