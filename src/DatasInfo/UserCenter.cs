/*
 * Keeps the LoginUser table in step with logins. A login writes a row keyed by a session GUID and
 * a user id, IsLogin checks for that row, and LogOut deletes it. GetUserInfo looks a user up by an
 * exact name and password match, and each statement binds its values as parameters.
 */
using Selnotec.PMethod.Sql;
using System;
using System.Data;

namespace Selnotec.login.DatasInfo.Proc
{
    /// <summary>
    /// the login procedures
    /// </summary>
    public class UserCenter
    {
        public static DataTable GetUserInfo(string userName, string userPwd)
        {
            // Both values are compared as given, so userPwd must already be in the form stored in
            // UserPwd; no match yields an empty table, not null.
            return new SqlConn().sqlSelect("select * from Users where UserName=@p0 and UserPwd=@p1", userName, userPwd);
        }

        /// <summary>
        /// records the login and sets the user's LastLogin and LastIP
        /// </summary>
        public static bool AddALoginUser(string userGuid, int userId, string userIp)
        {
            // One timestamp serves both statements so that LastLogin and LoginTime agree.
            DateTime now = DateTime.Now;
            SqlConn conn = new SqlConn();
            // Its row count is ignored, so an unknown userId still gets a LoginUser row; the two
            // statements open separate connections and share no transaction.
            conn.sqlUpdate("update Users set LastLogin=@p0, LastIP=@p1 where UserID=@p2", now, userIp, userId);
            // The result reports only whether this insert added one row.
            return conn.sqlUpdate("insert into LoginUser (MyGuid, UserID, LoginIP, LoginTime) values (@p0, @p1, @p2, @p3)", userGuid, userId, userIp, now) == 1;
        }

        public static bool IsLogin(string userGuid, int userId)
        {
            // True when at least one row matches both the GUID and the user id; the same GUID
            // under another user does not count.
            return new SqlConn().sqlSelect("select * from LoginUser where MyGuid=@p0 and UserID=@p1", userGuid, userId).Rows.Count > 0;
        }

        public static void LogOut(string userGuid, int userId)
        {
            // Removes every row with this pair and reports nothing, so a second logout simply
            // deletes nothing.
            new SqlConn().sqlUpdate("delete from LoginUser where MyGuid=@p0 and UserID=@p1", userGuid, userId);
        }
    }
}
