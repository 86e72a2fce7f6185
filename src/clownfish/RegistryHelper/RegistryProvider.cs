using Microsoft.Win32;

namespace Solredex.CC.RegistryHelper
{
    /// <summary>
    /// 当前用户注册表读取
    /// </summary>
    public class RegistryProvider
    {
        #region Methods

        /// <summary>
        /// 读取注册表值，项或值不存在时返回 null
        /// </summary>
        /// <param name="key">HKEY_CURRENT_USER 下的项</param>
        /// <param name="name">值名称</param>
        /// <returns></returns>
        public object GetRegValue(string key, string name)
        {
            // OpenSubKey opens the key read-only and returns null when it is missing; a missing
            // value also yields null.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(key))
            {
                return regKey == null ? null : regKey.GetValue(name);
            }
        }

        #endregion
    }
}
