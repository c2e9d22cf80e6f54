/*
 * Table gateways for the Users, Addressee and OrderForm tables. Each static method opens a new
 * SqlConn, builds one SQL statement and returns either a DataTable or the affected-row count.
 * Select, the string-based Update and Delete take SQL fragments written by the caller and append
 * them after where, set or order by as they stand. The entity-based Insert and Update instead bind
 * values by position as @p0, @p1 and so on. The private Values helpers fix that position order,
 * which must match the column list in each statement, and no method keeps state between calls.
 */
using Selnotec.PMethod.Sql;
using System.Data;

namespace Selnotec.login.DatasInfo.DataLayer.DBOper
{
    public class Users
    {
        /// <summary>
        /// sqlWhere is SQL text, not a value: it is appended verbatim, so it must be a complete
        /// condition such as UserID=5, and an empty string yields invalid SQL.
        /// </summary>
        public static DataTable Select(string sqlWhere)
        {
            return new SqlConn().sqlSelect("select * from Users where " + sqlWhere);
        }

        public static bool Insert(DataClasses.Users user)
        {
            string sql = "insert into Users (UserName, UserPwd, NewUserName, UserType, LevelID, IsOld, LastIP, RegTime, LastLogin, Province, Area, City, Postalcode, Address, Phone, Mobile)"
                         + " values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15)";
            // Values(user) also supplies UserID as @p16, which this statement never references;
            // the result is true only when exactly one row is reported as inserted.
            return new SqlConn().sqlUpdate(sql, Values(user)) == 1;
        }

        /// <summary>
        /// rows changed
        /// </summary>
        public static int Update(string sqlSet, string sqlWhere)
        {
            // Both fragments go in verbatim, e.g. sqlSet "IsOld=1" with sqlWhere "UserID=5" gives
            // update Users set IsOld=1 where UserID=5, and the changed-row count is returned as
            // is.
            return new SqlConn().sqlUpdate("update Users set " + sqlSet + " where " + sqlWhere);
        }

        /// <summary>
        /// writes the user's columns back to its row
        /// </summary>
        public static bool Update(DataClasses.Users user, bool whole)
        {
            // Every column, UserPwd and RegTime included, is overwritten from the object, so unset
            // fields are written too; the row is found by UserID bound as @p16.
            string sql = "update Users set UserName=@p0, UserPwd=@p1, NewUserName=@p2, UserType=@p3, LevelID=@p4, IsOld=@p5, LastIP=@p6, RegTime=@p7, LastLogin=@p8,"
                         + " Province=@p9, Area=@p10, City=@p11, Postalcode=@p12, Address=@p13, Phone=@p14, Mobile=@p15 where UserID=@p16";
            return new SqlConn().sqlUpdate(sql, Values(user)) == 1;
        }

        /// <summary>
        /// the columns as @p0 to @p15, the key as @p16
        /// </summary>
        private static object[] Values(DataClasses.Users user)
        {
            // Position here is the parameter number: putting a field anywhere but the end shifts
            // every later @p index in both Insert and Update.
            return new object[] { user.UserName, user.UserPwd, user.NewUserName, user.UserType, user.LevelID, user.IsOld, user.LastIP, user.RegTime, user.LastLogin,
                                  user.Province, user.Area, user.City, user.Postalcode, user.Address, user.Phone, user.Mobile, user.UserID };
        }
    }

    public class Addressee
    {
        public static DataTable Select(string sqlWhere)
        {
            return new SqlConn().sqlSelect("select * from Addressee where " + sqlWhere);
        }

        public static DataTable Select(string sqlWhere, string orderBy)
        {
            // orderBy is raw SQL as well, e.g. "AddresseeID desc".
            return new SqlConn().sqlSelect("select * from Addressee where " + sqlWhere + " order by " + orderBy);
        }

        public static bool Insert(DataClasses.Addressee entity)
        {
            string sql = "insert into Addressee (UserID, Province, Area, City, Postalcode, Address, Phone, MobilePhone) values (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)";
            // Values adds AddresseeID as @p8, which the insert does not use; true only for exactly
            // one inserted row.
            return new SqlConn().sqlUpdate(sql, Values(entity)) == 1;
        }

        public static bool Update(DataClasses.Addressee entity)
        {
            // UserID is rewritten too, so the entity's owner must be set before calling.
            string sql = "update Addressee set UserID=@p0, Province=@p1, Area=@p2, City=@p3, Postalcode=@p4, Address=@p5, Phone=@p6, MobilePhone=@p7 where AddresseeID=@p8";
            return new SqlConn().sqlUpdate(sql, Values(entity)) == 1;
        }

        /// <summary>
        /// the columns as @p0 to @p7, the key as @p8
        /// </summary>
        private static object[] Values(DataClasses.Addressee entity)
        {
            return new object[] { entity.UserID, entity.Province, entity.Area, entity.City, entity.Postalcode, entity.Address, entity.Phone, entity.MobilePhone, entity.AddresseeID };
        }

        public static int Delete(string sqlWhere)
        {
            // Returns the number of deleted rows; the condition is raw SQL like the Select
            // methods.
            return new SqlConn().sqlUpdate("delete from Addressee where " + sqlWhere);
        }
    }

    public class OrderForm
    {
        public static DataTable Select(string sqlWhere)
        {
            return new SqlConn().sqlSelect("select * from OrderForm where " + sqlWhere);
        }

        public static bool Update(DataClasses.OrderForm entity)
        {
            // Only UserID and Status are written, with the values bound inline as @p0 to @p2
            // rather than through a Values helper; the key is the 64-bit FormCode.
            return new SqlConn().sqlUpdate("update OrderForm set UserID=@p0, Status=@p1 where FormCode=@p2", entity.UserID, entity.Status, entity.FormCode) == 1;
        }
    }
}
