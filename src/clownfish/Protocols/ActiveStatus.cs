namespace Solredex.CC.Protocols
{
    /// <summary>
    /// 用户在线状态
    /// </summary>
    public enum ActiveStatus
    {
        /// <summary>
        /// 在线
        /// </summary>
        OnLine = 1,

        /// <summary>
        /// 隐身
        /// </summary>
        Hidden
    }
}
