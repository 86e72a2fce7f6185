namespace Solredex.CC.LoginModel
{
    /// <summary>
    /// 本地账号记录
    /// </summary>
    public class LoginRecord
    {
        #region Properties

        /// <summary>
        /// 记录编号
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 头像地址
        /// </summary>
        public string AvatarImageUrl { get; set; }

        /// <summary>
        /// 账号
        /// </summary>
        public string UserAccount { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// 是否记住密码（1：记住）
        /// </summary>
        public int Isrp { get; set; }

        /// <summary>
        /// 登陆状态（ActiveStatus）
        /// </summary>
        public int LoginStatus { get; set; }

        #endregion
    }
}
