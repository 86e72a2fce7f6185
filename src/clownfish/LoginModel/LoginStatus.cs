using System.Windows.Media;

namespace Solredex.CC.LoginModel
{
    /// <summary>
    /// 登陆状态选择项
    /// </summary>
    public class LoginStatus
    {
        #region Properties

        /// <summary>
        /// 状态值（ActiveStatus）
        /// </summary>
        public int Loginstatus { get; set; }

        /// <summary>
        /// 状态名称
        /// </summary>
        public string LoginStatusName { get; set; }

        /// <summary>
        /// 状态图标
        /// </summary>
        public ImageBrush LoginStatusBrush { get; set; }

        #endregion
    }
}
