/*
 * Tests the SQLite account store against a new file in a unique temp folder for each test. The
 * constructor creates the folder, checks that no database file exists yet, and calls CreateTable.
 * LoginRecordDAL has no insert method, so Insert writes rows directly and each test reads them
 * back through GetListArray. Dispose clears pooled connections before deleting the folder tree.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Solredex.CC.LoginModel;
using Solredex.CC.LoginService;
using Xunit;

namespace Solredex.CC.LoginTests
{
    /// <summary>
    /// 本地账号记录测试，按 LoginWindow.LoadLoginRecord 的顺序建立文件
    /// </summary>
    public class LoginRecordDALTests : IDisposable
    {
        #region Fields

        /// <summary>
        /// The Guid level keeps separate test runs apart, and Dispose deletes everything from that
        /// level down.
        /// </summary>
        private string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Mycc Files", "UserRecord");

        private string path;

        private LoginRecordDAL lrdal;

        #endregion

        #region Methods

        public LoginRecordDALTests()
        {
            this.path = Path.Combine(this.folder, "UserRecord.db");
            this.lrdal = new LoginRecordDAL(this.path);
            // This must come before CreateTable, because SQLite creates the database file but not
            // missing folders.
            Directory.CreateDirectory(this.folder);
            // This proves the DAL constructor did not create the file, so CreateTable starts on a
            // new one.
            Assert.False(File.Exists(this.path));
            this.lrdal.CreateTable();
        }

        public void Dispose()
        {
            // Pooled connections can keep the file open, which would make the delete below fail.
            SqliteConnection.ClearAllPools();
            // Two GetDirectoryName steps climb from UserRecord past Mycc Files to the Guid folder.
            Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(this.folder)), true);
        }

        /// <summary>
        /// 按客户端主程序的方式写入一条记录
        /// </summary>
        private void Insert(string account, string password, int isrp, int status)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + this.path))
            using (SqliteCommand cmd = new SqliteCommand("insert into LoginRecord(UserName,AvatarImageUrl,UserAccount,PassWord,Isrp,LoginStatus) values('张三','http://localhost/a.png',@acc,@pwd,@isrp,@status)", connection))
            {
                cmd.Parameters.AddWithValue("@acc", account);
                cmd.Parameters.AddWithValue("@pwd", password);
                cmd.Parameters.AddWithValue("@isrp", isrp);
                cmd.Parameters.AddWithValue("@status", status);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void NewFileReadsBackEveryField()
        {
            Assert.Empty(this.lrdal.GetListArray(string.Empty));
            this.Insert("10001", "secret1", 1, 2);

            LoginRecord lr = Assert.Single(this.lrdal.GetListArray(string.Empty));
            // The ID comes from autoincrement, so the test only checks that it is positive.
            Assert.True(lr.ID > 0);
            Assert.Equal("张三", lr.UserName);
            Assert.Equal("http://localhost/a.png", lr.AvatarImageUrl);
            Assert.Equal("10001", lr.UserAccount);
            Assert.Equal("secret1", lr.PassWord);
            Assert.Equal(1, lr.Isrp);
            Assert.Equal(2, lr.LoginStatus);
        }

        [Fact]
        public void DeleteRemovesThatRowOnly()
        {
            this.Insert("10001", "secret1", 1, 1);
            this.Insert("10002", "secret2", 0, 2);
            ObservableCollection<LoginRecord> list = this.lrdal.GetListArray(string.Empty);

            // The ID is looked up by account because autoincrement values are not fixed in
            // advance.
            this.lrdal.Delete(list.First(l => l.UserAccount == "10001").ID);

            Assert.Equal("10002", Assert.Single(this.lrdal.GetListArray(string.Empty)).UserAccount);
        }

        [Fact]
        public void ConditionSelectsRows()
        {
            this.Insert("10001", "secret1", 1, 1);
            this.Insert("10002", "secret2", 0, 2);

            // The condition is raw SQL text appended after where.
            Assert.Equal("10002", Assert.Single(this.lrdal.GetListArray("UserAccount='10002'")).UserAccount);
        }

        #endregion
    }
}
