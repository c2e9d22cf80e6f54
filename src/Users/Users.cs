/*
 * Business rules for member accounts: lookup by ID, registration, name and e-mail checks, password
 * and security-answer changes, profile edits, the first-order test and the LevelID check and
 * upgrade. Text arguments pass through StringOper.SqlSafeString before being placed into SQL
 * strings. Passwords are stored and compared as Config.MD5StringEncrypt hashes, which UserLogin
 * relies on. Addressee.Insert calls Insert_User_Address to fill an empty profile address from an
 * address-book entry.
 */
using Selnotec.login.DatasInfo.DataLayer.DataClasses;
using Selnotec.login.DatasInfo.DataLayer.DBOper;
using Selnotec.PMethod;
using Selnotec.PMethod.Sql;
using System;
using System.Data;

namespace Selnotec.login.Rules.Users
{
    public class Users
    {
        public static Selnotec.login.DatasInfo.DataLayer.DataClasses.Users Select(int UserID)
        {
            // Returns null when no row matches the UserID.
            Selnotec.login.DatasInfo.DataLayer.DataClasses.Users entity = null;
            string sqlWhere = "UserID=" + UserID;
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Select(sqlWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                entity = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
            }
            return entity;
        }

        public static bool Reg(Selnotec.login.DatasInfo.DataLayer.DataClasses.Users user)
        {
            bool result = false;
            // Reg changes the object it is given: both timestamps become now and UserPwd is
            // replaced by its hash. Calling Reg twice with the same object would therefore store a
            // hash of the hash.
            user.RegTime = DateTime.Now;
            user.LastLogin = DateTime.Now;
            user.UserPwd = Config.MD5StringEncrypt(user.UserPwd);
            result = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Insert(user);
            return result;
        }

        public static bool Check_UserName(string UserName)
        {
            // true means the name is already taken, the opposite sense to Check_User_Info below.
            bool result = false;
            string sqlWhere = "UserName='" + StringOper.SqlSafeString(UserName, true) + "'";
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Select(sqlWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        public static bool Changes_UserPWD(string UserName, string UserPWD)
        {
            bool result = false;

            int i = 0;
            // Runs the UPDATE directly through SqlConn rather than DBOper. Any non-zero count from
            // sqlUpdate gives true; zero, as for an unknown UserName, gives false.
            string sql = "Update Users set UserPwd='" + Selnotec.login.Rules.Config.MD5StringEncrypt(UserPWD) + "' where UserName='" + StringOper.SqlSafeString(UserName, true) + "'";
            i = new SqlConn().sqlUpdate(sql);
            if (i == 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 忘记密码选项
        /// </summary>
        public static bool Changes_User_Answer(string UserName, string Answer)
        {
            bool result = false;

            int i = 0;
            // The answer is stored as given after SqlSafeString, not hashed.
            string sql = "Update Users set Answer='" + StringOper.SqlSafeString(Answer, true) + "' where UserName='" + StringOper.SqlSafeString(UserName, true) + "'";
            i = new SqlConn().sqlUpdate(sql);
            if (i == 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 修改基本信息
        /// </summary>
        /// <param name="TrueName">真实姓名</param>
        /// <param name="Email">email</param>
        /// <param name="Mobile">手机</param>
        /// <param name="Address">地址</param>
        /// <param name="Postalcode">邮编</param>
        /// <param name="Vocation">职业</param>
        /// <param name="UserName">email</param>
        public static int Update_User_Info(string TrueName, string Email, string Mobile, string Address, string Postalcode, string Vocation, string UserName)
        {

            // Builds the SET list for DBOper.Users.Update and returns its result unchanged.
            string sql = "TrueName='" + StringOper.SqlSafeString(TrueName, true) + "',Email='" + StringOper.SqlSafeString(Email, true) + "', Mobile='" + StringOper.SqlSafeString(Mobile, true) + "', Address='"
                          + StringOper.SqlSafeString(Address, true) + "', Postalcode='" + StringOper.SqlSafeString(Postalcode, true) + "', Vocation='" + StringOper.SqlSafeString(Vocation, true) + "'";
            string sqlwhere = "UserName='" + StringOper.SqlSafeString(UserName, true) + "'";

            return Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Update(sql, sqlwhere);

        }

        /// <summary>
        /// 插入地址本
        /// </summary>
        public static void Insert_User_Address(Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee add)
        {
            Selnotec.login.DatasInfo.DataLayer.DataClasses.Users user = Select(add.UserID);
            if (user != null)
            {
                // The profile is only filled when Province is empty. Province, Area and City are
                // then overwritten together, while Postalcode, Address, Phone and Mobile (taken
                // from MobilePhone) are copied only if they are empty. Once an address supplies a
                // Province, later addresses leave the profile alone; an address with an empty
                // Province lets the next one fill it again.
                if (user.Province == null || user.Province == "")
                {
                    user.Province = add.Province;
                    user.Area = add.Area;
                    user.City = add.City;
                    user.UserID = add.UserID;
                    if (user.Postalcode == "" || user.Postalcode == null)
                    {
                        user.Postalcode = add.Postalcode;
                    }
                    if (user.Address == "" || user.Address == null)
                    {
                        user.Address = add.Address;
                    }
                    if (user.Phone == "" || user.Phone == null)
                    {
                        user.Phone = add.Phone;
                    }
                    if (user.Mobile == "" || user.Mobile == null)
                    {
                        user.Mobile = add.MobilePhone;
                    }
                    Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Update(user, true);
                }
            }
        }

        /// <summary>
        /// 查询是否为新手，true为新会员
        /// </summary>
        public static bool Check_User_first(int UserID)
        {
            bool result = false;

            // Any order whose Status is neither -1 nor -5 makes the user not new; a user whose
            // only orders have those statuses still counts as new.
            string sqlwhere = "UserID=" + UserID + " and Status!=-1 and Status!=-5";
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.OrderForm.Select(sqlwhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 验证真实姓名和email是否对应
        /// </summary>
        /// <param name="TrueName">真实姓名</param>
        /// <param name="Email">email</param>
        public static bool Check_User_Info(string TrueName, string Email)
        {
            bool result = false;

            // Returns true when no user has this TrueName and Email pair, so true means not found.
            string sqlWhere = "TrueName='" + StringOper.SqlSafeString(TrueName, true) + "' and Email='" + StringOper.SqlSafeString(Email, true) + "'";
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Select(sqlWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 验真唯一
        /// </summary>
        /// <param name="Email">email</param>
        public static bool Check_User_Info(string Email)
        {
            bool result = false;

            // The Email argument is compared against the UserName column; again, true means no
            // such user.
            string sqlWhere = "UserName='" + StringOper.SqlSafeString(Email, true) + "'";
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Select(sqlWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 检查是不是vip客户
        /// </summary>
        public static int CheckVIP(int UserID)
        {
            // Returns the LevelID itself rather than a yes or no, and -1 when the user does not
            // exist.
            int result = -1;
            string SqlWhere = "UserID=" + UserID;
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Select(SqlWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                Selnotec.login.DatasInfo.DataLayer.DataClasses.Users model = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
                result = model.LevelID;
            }
            return result;
        }
        public static void UpdateVIP(int UserID)
        {
            // Sets LevelID to 1 unconditionally and ignores the update's result.
            string sql = "LevelID=1";
            string SqlWhere = "UserID=" + UserID;
            Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Update(sql, SqlWhere);
        }
    }
}
