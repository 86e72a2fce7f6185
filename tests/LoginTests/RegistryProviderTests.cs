/*
 * Checks GetRegValue against a real HKEY_CURRENT_USER key: a stored value is returned, while a
 * missing value or a missing key yields null.
 */
using Microsoft.Win32;
using Solredex.CC.RegistryHelper;
using Xunit;

namespace Solredex.CC.LoginTests
{
    /// <summary>
    /// 重复登陆检查所读的注册表项测试
    /// </summary>
    public class RegistryProviderTests
    {
        #region Methods

        [Fact]
        public void FindsOnlyTheSignedInAccount()
        {
            const string key = "SOFTWARE\\Mycc\\Record";
            RegistryProvider reghelp = new RegistryProvider();
            // CreateSubKey opens the key if it already exists and leaves it in place afterward.
            // Only the test value is removed.
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(key))
            {
                regKey.SetValue("test10001", "1");
                try
                {
                    Assert.Equal("1", reghelp.GetRegValue(key, "test10001"));
                    Assert.Null(reghelp.GetRegValue(key, "test10002"));
                    Assert.Null(reghelp.GetRegValue("SOFTWARE\\Mycc\\NoRecord", "test10001"));
                }
                finally
                {
                    // This runs even when an assertion fails.
                    regKey.DeleteValue("test10001");
                }
            }
        }

        #endregion
    }
}
