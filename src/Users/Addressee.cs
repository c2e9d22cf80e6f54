/*
 * Wraps the address-book and order-form data classes. Each method builds a where-clause string
 * from its arguments and hands it to the matching DBOper Select, Insert, Update or Delete, turning
 * the first returned row into an entity. The overloads that also take a UserID add a UserID
 * filter, so they only find or remove rows owned by that user. Insert also copies the new address
 * into the user's profile through Users.Insert_User_Address.
 */
using Selnotec.login.DatasInfo.DataLayer.DataClasses;
using Selnotec.login.DatasInfo.DataLayer.DBOper;
using System;
using System.Data;
namespace Selnotec.login.Rules.Users
{
    public class Addressee
    {
        public static Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee Select(int ID)
        {
            // Returns null when the table is null or empty; only the first row is used.
            Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee entity = null;
            string sqlWhere = "AddresseeID=" + ID;
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Select(sqlWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                entity = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee(dt.Rows[0]);
            }
            return entity;
        }

        /// <summary>
        /// 快捷方式
        /// </summary>
        public static Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee Select(int UserID, int ID)
        {
            Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee entity = null;
            string sqlWhere = "AddresseeID=" + ID;
            DataTable dt;
            // UserID is written as a quoted literal, and combined with AddresseeID it means a
            // record belonging to a different user yields null.
            sqlWhere = sqlWhere + " And UserID='" + UserID + "'";
            dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Select(sqlWhere);

            if (dt != null && dt.Rows.Count > 0)
            {
                entity = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee(dt.Rows[0]);
            }
            return entity;
        }

        /// <summary>
        /// 快捷方式
        /// </summary>
        public static Selnotec.login.DatasInfo.DataLayer.DataClasses.OrderForm Select_FormCode(int UserID, long ID)
        {
            Selnotec.login.DatasInfo.DataLayer.DataClasses.OrderForm entity = null;
            // This overload reads the OrderForm table rather than addresses, matching FormCode and
            // UserID, and returns null when nothing matches.
            string sqlWhere = "FormCode=" + ID;
            DataTable dt;
            sqlWhere = sqlWhere + " And UserID='" + UserID + "'";
            dt = Selnotec.login.DatasInfo.DataLayer.DBOper.OrderForm.Select(sqlWhere);

            if (dt != null && dt.Rows.Count > 0)
            {
                entity = new Selnotec.login.DatasInfo.DataLayer.DataClasses.OrderForm(dt.Rows[0]);
            }
            return entity;
        }

        /// <summary>
        /// 快捷方式
        /// </summary>
        public static DataTable Select_UserID(int UserID)
        {
            DataTable dt = null;
            // The DBOper result is returned directly, so callers should check for a null table as
            // well as an empty one, as the other methods here do.
            string sqlWhere = "UserID='" + UserID + "'";
            dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Select(sqlWhere);

            return dt;
        }

        /// <summary>
        /// 新增地址本
        /// </summary>
        public static int Insert(Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee uc)
        {
            int result = 0;
            bool success = Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Insert(uc);
            if (success)
            {
                // The new ID is found by re-reading the user's addresses, newest first by
                // AddresseeID, and taking the top row. This relies on the just-inserted row having
                // the highest AddresseeID for that user.
                DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Select("UserID=" + uc.UserID, "AddresseeID desc");
                if (dt != null && dt.Rows.Count > 0)
                {
                    result = Convert.ToInt32(dt.Rows[0]["AddresseeID"]);
                }

                //用户地址补全
                Selnotec.login.Rules.Users.Users.Insert_User_Address(uc);
            }
            // A result of 0 means the insert failed or no row came back; the profile copy only
            // runs after a successful insert.
            return result;
        }

        /// <summary>
        /// 编辑地址本
        /// </summary>
        public static void Update(Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee uc)
        {
            Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Update(uc);
        }

        /// <summary>
        /// 编辑OrderFrom
        /// </summary>
        public static void Update_OrderFome(Selnotec.login.DatasInfo.DataLayer.DataClasses.OrderForm uc)
        {
            Selnotec.login.DatasInfo.DataLayer.DBOper.OrderForm.Update(uc);
        }

        /// <summary>
        /// 删除用户联系信息
        /// </summary>
        public static void Delete(int ID)
        {
            // Deletes by AddresseeID alone, with no owner check; the two-argument overload below
            // also requires the UserID to match.
            string sqlWhere = "AddresseeID=" + ID;
            Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Delete(sqlWhere);
        }

        /// <summary>
        /// 删除用户联系信息
        ///  快捷方式
        /// </summary>
        public static void Delete(int UserID, int ID)
        {
            string sqlWhere = "AddresseeID=" + ID;
            sqlWhere = sqlWhere + " and UserID='" + UserID + "'";
            Selnotec.login.DatasInfo.DataLayer.DBOper.Addressee.Delete(sqlWhere);
        }
    }
}
