/*
 * Runs the login flow end to end. UserLoginMethod checks the password and writes an encrypted
 * UserLogin cookie, a session mark and a LoginUser row, and later requests read that state through
 * isLogin and GetCookies. Each test registers its own user with LevelID 2 and shares one Browser.
 * Tests call Next to turn the response cookies into request cookies before reading them, and
 * logout is checked on all three stores.
 */
using System;
using System.Threading;
using System.Web;
using Selnotec.login.DatasInfo.Proc;
using Selnotec.login.Rules.Struct;
using Selnotec.login.Rules.Users;
using Xunit;

namespace Selnotec.login.Rules.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Field initializers run before the constructor body, so HttpContext.Current exists when
        /// Reg runs.
        /// </summary>
        private readonly Browser browser = new Browser();
        private readonly string name = Browser.NewName();
        private readonly int userId;

        public LoginTests()
        {
            Assert.True(Users.Users.Reg(new DatasInfo.DataLayer.DataClasses.Users { UserName = name, UserPwd = "secret", LevelID = 2 }));
            userId = UserLogin.GetUserId(name, "secret");
        }

        [Fact]
        public void LogInWithNameAndPassword()
        {
            Assert.True(UserLogin.UserLoginMethod(name, "secret", "127.0.0.1"));
            // The cookie is read from the response because no further request has been made yet.
            HttpCookie cookie = HttpContext.Current.Response.Cookies["UserLogin"];
            Assert.Equal(userId.ToString(), UserLogin.DecryptCookies(cookie["UserID"]));
            // Subkeys are stored encrypted, so the raw value differs from the name and
            // DecryptCookies gives it back.
            Assert.NotEqual(name, cookie["UserName"]);
            Assert.Equal(name, UserLogin.DecryptCookies(cookie["UserName"]));
            Assert.True(Selnotec.SessionState.HttpContext.IsSignUp(userId));
            // The decrypted myGuid subkey, with the user id, keys a LoginUser row.
            Assert.True(UserCenter.IsLogin(UserLogin.DecryptCookies(cookie["myGuid"]), userId));
        }

        [Fact]
        public void WrongPasswordLogsNobodyIn()
        {
            Assert.False(UserLogin.UserLoginMethod(name, "wrong", "127.0.0.1"));
            // A failed login sets no cookie at all.
            Assert.Empty(HttpContext.Current.Response.Cookies.AllKeys);
            // GetUserId gives 0 when the name and password do not match.
            Assert.Equal(0, UserLogin.GetUserId(name, "wrong"));
        }

        [Fact]
        public void LogInByUserIdWithTheRequestsAddress()
        {
            Assert.Equal("127.0.0.1", Config.GetUserIP());
            Assert.True(UserLogin.UserLoginMethod(userId));
            // Login by id needs no password and records the request's IP as LastIP.
            Assert.Equal("127.0.0.1", Users.Users.Select(userId).LastIP);
            Assert.False(UserLogin.UserLoginMethod(0));
        }

        [Fact]
        public void LoginStateOnTheNextRequest()
        {
            UserLogin.UserLoginMethod(name, "secret", "127.0.0.1");
            // Moves the login cookie into the request so that isLogin and GetCookies can read it.
            browser.Next();
            Assert.True(UserLogin.isLogin());
            LoginInfo info = UserLogin.GetCookies();
            Assert.Equal(userId, info.UserID);
            Assert.Equal(name, info.UserName);
            // NewUserName reads back as the user name although registration did not set it.
            Assert.Equal(name, info.NewUserName);
            // UserType and IsOld were not set at registration and read back as 0.
            Assert.Equal(0, info.UserType);
            Assert.Equal(2, info.LevelID);
            Assert.Equal(0, info.IsOld);
            Assert.True(UserCenter.IsLogin(info.MyGuid, userId));
        }

        [Fact]
        public void NotLoggedInIsRedirected()
        {
            Assert.False(UserLogin.isLogin());
            // Without a cookie GetCookies still returns an object, with UserID 0.
            Assert.Equal(0, UserLogin.GetCookies().UserID);
            HttpCookie tampered = new HttpCookie("UserLogin");
            tampered["UserID"] = "tampered";
            // A cookie whose UserID does not decrypt still counts as not logged in.
            HttpContext.Current.Request.Cookies.Add(tampered);
            Assert.False(UserLogin.isLogin());
            try
            {
                // Ending the response for the redirect throws ThreadAbortException on this host;
                // ResetAbort lets the test continue to the check.
                UserLogin.IsLoginUrl("/Login.aspx");
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
            }
            Assert.Equal("/Login.aspx", HttpContext.Current.Response.RedirectLocation);
        }

        [Fact]
        public void LogOut()
        {
            UserLogin.UserLoginMethod(name, "secret", "127.0.0.1");
            browser.Next();
            LoginInfo info = UserLogin.GetCookies();
            UserLogin.LoginOut();
            // LoginOut clears all three records: the LoginUser row, the session mark and the
            // cookie.
            Assert.False(UserCenter.IsLogin(info.MyGuid, userId));
            Assert.False(Selnotec.SessionState.HttpContext.IsSignUp(userId));
            // The cookie is expired rather than removed, so the jar drops it on the next request.
            Assert.True(HttpContext.Current.Response.Cookies["UserLogin"].Expires < DateTime.Now);
            browser.Next();
            Assert.False(UserLogin.isLogin());
        }

        [Fact]
        public void ChangedPasswordLogsIn()
        {
            Assert.True(Users.Users.Changes_UserPWD(name, "new secret"));
            Assert.True(UserLogin.UserLoginMethod(name, "new secret", "127.0.0.1"));
            // A password with an apostrophe works for both the change and the login.
            Assert.True(Users.Users.Changes_UserPWD(name, "it's"));
            Assert.True(UserLogin.UserLoginMethod(name, "it's", "127.0.0.1"));
            Assert.Equal(userId, UserLogin.GetUserId(name, "it's"));
            // An unknown user name returns false.
            Assert.False(Users.Users.Changes_UserPWD(Browser.NewName(), "x"));
        }
    }
}
