/*
 * Reads and deletes saved account rows in a local SQLite file, and creates that file's LoginRecord
 * table. The constructor only builds a connection string. Each method opens its own connection and
 * disposes it before returning, so calls share no connection state. CreateTable must run once on a
 * new file before GetListArray or Delete, which both need the table.
 */
using System.Collections.ObjectModel;
using System.Text;
using Microsoft.Data.Sqlite;
using Solredex.CC.LoginModel;

namespace Solredex.CC.LoginService
{
    /// <summary>
    /// 本地账号记录数据访问（SQLite 文件）
    /// </summary>
    public class LoginRecordDAL
    {
        #region Fields

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// 构造，调用前不打开文件
        /// </summary>
        /// <param name="path">数据库文件路径</param>
        public LoginRecordDAL(string path)
        {
            // The builder quotes the path, so paths with spaces or semicolons still form a valid
            // connection string.
            this.connectionString = new SqliteConnectionStringBuilder() { DataSource = path }.ToString();
        }

        #endregion

        #region Methods

        /// <summary>
        /// 创建数据库文件及 LoginRecord 表
        /// </summary>
        public void CreateTable()
        {
            // A plain create table fails if the table already exists, so a second call on the same
            // file throws.
            string strSql = "create table LoginRecord("
                + "ID integer primary key autoincrement,UserName text,AvatarImageUrl text,"
                + "UserAccount text,PassWord text,Isrp integer,LoginStatus integer)";
            using (SqliteConnection connection = new SqliteConnection(this.connectionString))
            using (SqliteCommand cmd = new SqliteCommand(strSql, connection))
            {
                // Under the default open mode, this creates the database file when it is missing.
                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        /// <param name="strWhere">查询条件，为空时返回全部</param>
        /// <returns></returns>
        public ObservableCollection<LoginRecord> GetListArray(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,UserName,AvatarImageUrl,UserAccount,PassWord,Isrp,LoginStatus ");
            strSql.Append(" FROM LoginRecord ");
            // A null strWhere throws here. Any other non-blank text is appended after where as raw
            // SQL, for example UserAccount='10002'.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            ObservableCollection<LoginRecord> list = new ObservableCollection<LoginRecord>();
            using (SqliteConnection connection = new SqliteConnection(this.connectionString))
            using (SqliteCommand cmd = new SqliteCommand(strSql.ToString(), connection))
            {
                connection.Open();
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The reader indexes follow the column order in the select above, so the
                        // two must change together.
                        list.Add(new LoginRecord()
                        {
                            ID = reader.GetInt32(0),
                            UserName = reader.GetString(1),
                            AvatarImageUrl = reader.GetString(2),
                            UserAccount = reader.GetString(3),
                            PassWord = reader.GetString(4),
                            Isrp = reader.GetInt32(5),
                            LoginStatus = reader.GetInt32(6)
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="ID">记录编号</param>
        public void Delete(int ID)
        {
            using (SqliteConnection connection = new SqliteConnection(this.connectionString))
            using (SqliteCommand cmd = new SqliteCommand("delete from LoginRecord where ID=@ID", connection))
            {
                // The ID is bound as a parameter. An ID with no matching row deletes nothing and
                // raises no error.
                cmd.Parameters.AddWithValue("@ID", ID);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
