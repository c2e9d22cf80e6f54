/*
 * Tests the user account rules against the real database. Every test gets a freshly registered
 * user with a unique name and the password "secret", and reads rows back either through the rules
 * or with raw SQL. A Browser is created first so that code reading the current HTTP context,
 * cookies or session has one.
 */
using System;
using System.Data;
using Selnotec.login.Rules.Users;
using Selnotec.PMethod.Sql;
using Xunit;
using UserRow = Selnotec.login.DatasInfo.DataLayer.DataClasses.Users;

namespace Selnotec.login.Rules.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Each test instance gets its own name, so tests do not share a user.
        /// </summary>
        private readonly string name = Browser.NewName();
        private readonly int userId;

        public AccountTests()
        {
            new Browser();
            Assert.True(Users.Users.Reg(new UserRow { UserName = name, UserPwd = "secret" }));
            // GetUserId finds the user by name and plain password and gives the generated key.
            userId = UserLogin.GetUserId(name, "secret");
        }

        private DataRow Row()
        {
            // Raw row read, used for columns the Users class does not carry, such as Answer,
            // TrueName and Email; Rows[0] throws if the row is gone.
            return new SqlConn().sqlSelect("select * from Users where UserID=@p0", userId).Rows[0];
        }

        [Fact]
        public void Register()
        {
            UserRow user = Users.Users.Select(userId);
            Assert.Equal(name, user.UserName);
            // Reg stores the hex digest from Config.MD5StringEncrypt rather than the plain
            // password, and sets RegTime and LastLogin to about now.
            Assert.Equal(Config.MD5StringEncrypt("secret"), user.UserPwd);
            Assert.True(DateTime.Now - user.RegTime < TimeSpan.FromMinutes(1));
            Assert.True(DateTime.Now - user.LastLogin < TimeSpan.FromMinutes(1));
            // An id with no row yields null rather than an exception.
            Assert.Null(Users.Users.Select(0));
        }

        [Fact]
        public void NameAvailability()
        {
            // Check_UserName is true when the name is taken, while Check_User_Info with one name
            // is the opposite: true when the name is free.
            Assert.True(Users.Users.Check_UserName(name));
            Assert.False(Users.Users.Check_UserName(Browser.NewName()));
            Assert.False(Users.Users.Check_User_Info(name));
            Assert.True(Users.Users.Check_User_Info(Browser.NewName()));
            // A name holding a backslash, a quote and a comment marker is still looked up as plain
            // text and reported as not taken.
            Assert.False(Users.Users.Check_UserName("x\\' or 1=1 -- "));
        }

        [Fact]
        public void ChangeSecurityAnswer()
        {
            // The apostrophe is stored exactly as given.
            Assert.True(Users.Users.Changes_User_Answer(name, "Tom's cat"));
            Assert.Equal("Tom's cat", Row()["Answer"]);
            // An unknown user name changes no row and returns false.
            Assert.False(Users.Users.Changes_User_Answer(Browser.NewName(), "x"));
        }

        [Fact]
        public void UpdateProfileAndCheckNameWithEmail()
        {
            string email = name + "@shop.example";
            // With two arguments the check is true while no user has this true name and email
            // together.
            Assert.True(Users.Users.Check_User_Info("Li Lei", email));
            // Update_User_Info returns the changed-row count and finds the user by its last
            // argument, the user name.
            Assert.Equal(1, Users.Users.Update_User_Info("Li Lei", email, "139", "Road 1", "100000", "Teacher", name));
            DataRow row = Row();
            Assert.Equal(new object[] { "Li Lei", email, "139", "Road 1", "100000", "Teacher" },
                         new[] { row["TrueName"], row["Email"], row["Mobile"], row["Address"], row["Postalcode"], row["Vocation"] });
            Assert.False(Users.Users.Check_User_Info("Li Lei", email));
            // Another true name with the same email is still accepted, so both values must match
            // to fail the check.
            Assert.True(Users.Users.Check_User_Info("Han Meimei", email));
        }

        [Fact]
        public void NewMemberUntilARealOrder()
        {
            SqlConn conn = new SqlConn();
            conn.sqlUpdate("insert into OrderForm (UserID, Status) values (@p0, -1), (@p0, -5)", userId);
            // Check_User_first stays true while the user's only orders have status -1 and -5.
            Assert.True(Users.Users.Check_User_first(userId));
            conn.sqlUpdate("insert into OrderForm (UserID, Status) values (@p0, 0)", userId);
            // One order with status 0 ends the first-time state.
            Assert.False(Users.Users.Check_User_first(userId));
        }

        [Fact]
        public void VipLevel()
        {
            // A new user has VIP level 0, UpdateVIP raises it to 1, and an id with no user gives
            // -1.
            Assert.Equal(0, Users.Users.CheckVIP(userId));
            Users.Users.UpdateVIP(userId);
            Assert.Equal(1, Users.Users.CheckVIP(userId));
            Assert.Equal(-1, Users.Users.CheckVIP(0));
        }
    }
}
