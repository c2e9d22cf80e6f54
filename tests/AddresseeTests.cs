/*
 * Tests the address-book and order rules in Addressee against the database, each on users
 * registered with the phone "010-1". AddressBook follows one entry through insert, owner-scoped
 * lookups, update, owner-scoped and plain delete. It also checks how inserting an entry touches
 * the user's own address columns. OrderFormOfAUser inserts an order with raw SQL, then reads and
 * updates it only through its owner.
 */
using Selnotec.login.Rules.Users;
using Selnotec.PMethod.Sql;
using Xunit;
using AddresseeRow = Selnotec.login.DatasInfo.DataLayer.DataClasses.Addressee;
using OrderRow = Selnotec.login.DatasInfo.DataLayer.DataClasses.OrderForm;
using UserRow = Selnotec.login.DatasInfo.DataLayer.DataClasses.Users;

namespace Selnotec.login.Rules.Tests
{
    public class AddresseeTests
    {
        public AddresseeTests()
        {
            // Sets HttpContext.Current before any rule code runs.
            new Browser();
        }

        private static int NewUser()
        {
            string name = Browser.NewName();
            Users.Users.Reg(new UserRow { UserName = name, UserPwd = "secret", Phone = "010-1" });
            // Gives 0 if the user was not registered, which makes the later asserts fail.
            return UserLogin.GetUserId(name, "secret");
        }

        [Fact]
        public void AddressBook()
        {
            int userId = NewUser(), otherId = NewUser();
            // This Insert returns the new AddresseeID, unlike the bool returned by the data
            // layer's Insert.
            int id = Addressee.Insert(new AddresseeRow { UserID = userId, Province = "Hebei", Area = "A", City = "Baoding", Postalcode = "071000", Address = "Road 2", Phone = "010-2", MobilePhone = "138" });
            Assert.True(id > 0);
            UserRow user = Users.Users.Select(userId);
            // The first entry copies Province, City, Postalcode, Address and MobilePhone (into
            // Mobile) onto the user, but the user keeps Phone 010-1 rather than the entry's 010-2.
            Assert.Equal(new[] { "Hebei", "Baoding", "071000", "Road 2", "010-1", "138" }, new[] { user.Province, user.City, user.Postalcode, user.Address, user.Phone, user.Mobile });

            AddresseeRow entry = Addressee.Select(id);
            Assert.Equal("Road 2", entry.Address);
            // Select with a user id returns the entry only to its owner; otherId gets null.
            Assert.NotNull(Addressee.Select(userId, id));
            Assert.Null(Addressee.Select(otherId, id));
            Assert.Equal(1, Addressee.Select_UserID(userId).Rows.Count);

            int otherEntry = Addressee.Insert(new AddresseeRow { UserID = otherId, Address = "Road 9" });
            entry.Address = "Road 3";
            // Update rewrites the row by AddresseeID; the other user's entry must stay Road 9.
            Addressee.Update(entry);
            Assert.Equal("Road 3", Addressee.Select(id).Address);
            Assert.Equal("Road 9", Addressee.Select(otherEntry).Address);

            // Delete with a user id removes nothing when that user does not own the entry.
            Addressee.Delete(otherId, id);
            Assert.NotNull(Addressee.Select(id));
            Addressee.Delete(userId, id);
            Assert.Null(Addressee.Select(id));
            id = Addressee.Insert(new AddresseeRow { UserID = userId, Province = "Shanxi" });
            // Delete with only the entry id removes it whoever owns it.
            Addressee.Delete(id);
            Assert.Null(Addressee.Select(id));
            // The later Shanxi entry, added and then removed, left the user's Province at Hebei.
            Assert.Equal("Hebei", Users.Users.Select(userId).Province);
        }

        [Fact]
        public void OrderFormOfAUser()
        {
            int userId = NewUser();
            SqlConn conn = new SqlConn();
            conn.sqlUpdate("insert into OrderForm (UserID, Status) values (@p0, 0)", userId);
            // The new order is this user's only one, so max(FormCode) is its generated key; the
            // cast needs the column to come back as a 64-bit integer.
            long formCode = (long)conn.sqlSelect("select max(FormCode) from OrderForm where UserID=@p0", userId).Rows[0][0];
            OrderRow order = Addressee.Select_FormCode(userId, formCode);
            Assert.Equal(0, order.Status);
            // A different user cannot read the order by its code.
            Assert.Null(Addressee.Select_FormCode(NewUser(), formCode));
            order.Status = 2;
            // Update_OrderFome writes Status back by FormCode, which a fresh read then confirms.
            Addressee.Update_OrderFome(order);
            Assert.Equal(2, Addressee.Select_FormCode(userId, formCode).Status);
        }
    }
}
