/*
 * Plain row objects for the Users, Addressee and OrderForm tables. Each has an empty constructor
 * for building new rows and a DataRow constructor for rows read through the DBOper Select methods.
 * The DataRow constructors read every column by name through Field.Get. Field.Get turns DBNull
 * into an empty string for text and into the type's default value otherwise, and converts other
 * stored values to the property type. A table missing any listed column makes the constructor
 * throw.
 */
using System;
using System.Data;

namespace Selnotec.login.DatasInfo.DataLayer.DataClasses
{
    public class Users
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string UserPwd { get; set; }
        public string NewUserName { get; set; }
        public int UserType { get; set; }
        public int LevelID { get; set; }
        public int IsOld { get; set; }
        public string LastIP { get; set; }
        public DateTime RegTime { get; set; }
        public DateTime LastLogin { get; set; }
        public string Province { get; set; }
        public string Area { get; set; }
        public string City { get; set; }
        public string Postalcode { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }

        public Users()
        {
        }

        /// <summary>
        /// Reads all seventeen properties; a NULL RegTime or LastLogin comes back as
        /// DateTime.MinValue and a NULL text column as "", never null.
        /// </summary>
        public Users(DataRow row)
        {
            UserID = Field.Get<int>(row, "UserID");
            UserName = Field.Get<string>(row, "UserName");
            UserPwd = Field.Get<string>(row, "UserPwd");
            NewUserName = Field.Get<string>(row, "NewUserName");
            UserType = Field.Get<int>(row, "UserType");
            LevelID = Field.Get<int>(row, "LevelID");
            IsOld = Field.Get<int>(row, "IsOld");
            LastIP = Field.Get<string>(row, "LastIP");
            RegTime = Field.Get<DateTime>(row, "RegTime");
            LastLogin = Field.Get<DateTime>(row, "LastLogin");
            Province = Field.Get<string>(row, "Province");
            Area = Field.Get<string>(row, "Area");
            City = Field.Get<string>(row, "City");
            Postalcode = Field.Get<string>(row, "Postalcode");
            Address = Field.Get<string>(row, "Address");
            Phone = Field.Get<string>(row, "Phone");
            Mobile = Field.Get<string>(row, "Mobile");
        }
    }

    public class Addressee
    {
        public int AddresseeID { get; set; }
        public int UserID { get; set; }
        public string Province { get; set; }
        public string Area { get; set; }
        public string City { get; set; }
        public string Postalcode { get; set; }
        public string Address { get; set; }
        public string Phone { get; set; }
        public string MobilePhone { get; set; }

        public Addressee()
        {
        }

        /// <summary>
        /// The mobile column is MobilePhone here, while Users calls it Mobile.
        /// </summary>
        public Addressee(DataRow row)
        {
            AddresseeID = Field.Get<int>(row, "AddresseeID");
            UserID = Field.Get<int>(row, "UserID");
            Province = Field.Get<string>(row, "Province");
            Area = Field.Get<string>(row, "Area");
            City = Field.Get<string>(row, "City");
            Postalcode = Field.Get<string>(row, "Postalcode");
            Address = Field.Get<string>(row, "Address");
            Phone = Field.Get<string>(row, "Phone");
            MobilePhone = Field.Get<string>(row, "MobilePhone");
        }
    }

    public class OrderForm
    {
        public long FormCode { get; set; }
        public int UserID { get; set; }
        public int Status { get; set; }

        public OrderForm()
        {
        }

        public OrderForm(DataRow row)
        {
            // FormCode is read as long; Convert.ChangeType converts the stored number and throws
            // OverflowException if it does not fit.
            FormCode = Field.Get<long>(row, "FormCode");
            UserID = Field.Get<int>(row, "UserID");
            Status = Field.Get<int>(row, "Status");
        }
    }

    /// <summary>
    /// reads a column of a row, DBNull as the type's empty value
    /// </summary>
    internal static class Field
    {
        /// <summary>
        /// Example: a NULL Phone gives "", a NULL LevelID gives 0, and a stored 64-bit 7 read as
        /// int gives 7.
        /// </summary>
        public static T Get<T>(DataRow row, string column)
        {
            // Indexing by name throws ArgumentException when the table has no such column.
            object value = row[column];
            if (value == DBNull.Value)
            {
                // string is special-cased because default(string) is null; the double cast through
                // object is how a string is returned as T.
                return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
            }
            // ChangeType throws when the value cannot become T, e.g. FormatException for
            // non-numeric text read as int.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
