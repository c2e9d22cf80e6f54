/*
 * Manages front-end login state. A successful login, by name and hashed password or by user ID,
 * creates a fresh GUID, writes an encrypted "UserLogin" cookie, marks the user signed up in the
 * session-state layer and records the login through UserCenter. isLogin later decodes that cookie
 * and requires both the session-state check and UserCenter's GUID check to pass. LoginOut undoes
 * both before expiring the cookie. Every cookie value is encrypted and decrypted with the first
 * eight characters of the CookieKey app setting, so that setting must match wherever the cookie is
 * read.
 */
using System;
using System.Text;
using System.Data;
using System.Configuration;
using System.Web;
using Selnotec.login.Rules.Struct;
using Selnotec.login.DatasInfo.DataLayer.DBOper;
using Selnotec.login.DatasInfo.Proc;
using Selnotec.login.DatasInfo.DataLayer.DataClasses;
using Selnotec.PMethod.SafeEncrypt;
using Selnotec.PMethod;
namespace Selnotec.login.Rules.Users
{
    public class UserLogin
    {

        public static bool isLogin()
        {
            // Without a cookie, GetCookies gives UserID 0 and an empty MyGuid, and these are still
            // passed to both checks. The result is true only when the session layer reports the
            // user signed up and UserCenter accepts the GUID.
            bool result = false;
            LoginInfo info = GetCookies();
            bool isonline = Selnotec.SessionState.HttpContext.IsSignUp(info.UserID);
            if (isonline)
            {
                bool flag = UserCenter.IsLogin(info.MyGuid, info.UserID);
                if (flag)
                {
                    result = true;
                }
            }
            return result;
        }

        public static void IsLoginUrl(string clientUrl)
        {
            if (!isLogin())
            {
                // Redirect with endResponse true ends the request, so the caller's remaining code
                // does not run for a visitor who is not logged in.
                System.Web.HttpContext.Current.Response.Redirect(clientUrl, true);
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 获取UserId
        /// </summary>
        public static int GetUserId(string userName, string passWord)
        {
            int userId = 0;
            string nWhere = "UserName='" + StringOper.SqlSafeString(userName, true) + "'";
            // The password is compared in its Config.MD5StringEncrypt hashed form, the same form
            // Users.Reg stores; 0 is returned when no row matches.
            nWhere = nWhere + " And UserPwd='" + Selnotec.login.Rules.Config.MD5StringEncrypt(passWord) + "'";
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Select(nWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                userId = Convert.ToInt32(dt.Rows[0]["userid"].ToString());
            }
            return userId;

        }

        public static bool UserLoginMethod(string userName, string passWord, string userIp)
        {
            // The UserCenter lookup receives the hashed password; an empty or null table means no
            // matching user and the method returns false.
            DataTable dt = Selnotec.login.DatasInfo.Proc.UserCenter.GetUserInfo(userName, Config.MD5StringEncrypt(passWord));
            if (dt != null && dt.Rows.Count > 0)
            {
                Selnotec.login.DatasInfo.DataLayer.DataClasses.Users user = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
                // The request IP is used only when the stored LastIP is empty, so for a returning
                // user addALoginUser records the previously stored IP, not the current one.
                if (string.IsNullOrEmpty(user.LastIP))
                {
                    user.LastIP = userIp;
                }
                // The same GUID goes into the cookie and into the login record, and isLogin and
                // LoginOut later pass it back to UserCenter.
                string myGuid = Guid.NewGuid().ToString();
                SetCookies(user, myGuid);//将用户信息存放到 cookies。
                Selnotec.SessionState.HttpContext.OnSignUp(user.UserID);
                addALoginUser(myGuid, user.UserID, user.LastIP);//用户存储过程登陆时间等
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 存储过程直接登陆
        /// </summary>
        public static bool UserLoginMethod(int userid)
        {
            // Logs in by user ID with no password check, using the current request's IP.
            string sqlWhere = "UserID=" + userid;
            string ip = HttpContext.Current.Request.UserHostAddress;
            return UserLoginM(sqlWhere, ip);
        }

        public static bool UserLoginM(string sqlWhere, string userIp)
        {
            // sqlWhere goes to the data layer as given; the rest mirrors the password login,
            // including the LastIP fallback and the new GUID.
            DataTable dt = Selnotec.login.DatasInfo.DataLayer.DBOper.Users.Select(sqlWhere);
            if (dt != null && dt.Rows.Count > 0)
            {
                Selnotec.login.DatasInfo.DataLayer.DataClasses.Users user = new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users(dt.Rows[0]);
                if (string.IsNullOrEmpty(user.LastIP))
                {
                    user.LastIP = userIp;
                }
                string myGuid = Guid.NewGuid().ToString();
                SetCookies(user, myGuid);//将用户信息存放到 cookies。
                Selnotec.SessionState.HttpContext.OnSignUp(user.UserID);
                addALoginUser(myGuid, user.UserID, user.LastIP);//用户存储过程登陆时间等
                return true;
            }
            return false;
        }

        public static bool addALoginUser(string userGuid, int userId, string userIp)
        {
            return Selnotec.login.DatasInfo.Proc.UserCenter.AddALoginUser(userGuid, userId, userIp);
        }
        #region cookies
        /// <summary>
        /// 登陆时设置用户cookies信息
        /// </summary>
        /// <param name="user">用户的信息</param>
        /// <param name="myGuid">登陆时生成的唯一标识</param>
        public static void SetCookies(Selnotec.login.DatasInfo.DataLayer.DataClasses.Users user, string myGuid)
        {
            if (user != null)
            {
                try
                {
                    // Each subkey is encrypted separately, and NewUserName falls back to UserName
                    // when it is empty.
                    HttpCookie userCookie = new HttpCookie("UserLogin");
                    string domain = GetCookiesDomain();
                    if (!string.IsNullOrEmpty(domain))
                    {
                        userCookie.Domain = domain;
                    }
                    userCookie["UserID"] = EncryptCookies(user.UserID.ToString());
                    userCookie["UserName"] = EncryptCookies(user.UserName);
                    if (string.IsNullOrEmpty(user.NewUserName))
                    {
                        userCookie["NewUserName"] = EncryptCookies(user.UserName);
                    }
                    else
                    {
                        userCookie["NewUserName"] = EncryptCookies(user.NewUserName);
                    }
                    userCookie["UserType"] = EncryptCookies(user.UserType.ToString());
                    userCookie["LevelID"] = EncryptCookies(user.LevelID.ToString());
                    userCookie["IsOld"] = EncryptCookies(user.IsOld.ToString());
                    userCookie["myGuid"] = EncryptCookies(myGuid);
                    // Expiry counts from midnight today, so the cookie lives between 14 and 15
                    // days depending on the time of login. Any exception in this block is caught
                    // and ignored, so the login still reports success even if no cookie was added.
                    userCookie.Expires = DateTime.Today.AddDays(15);
                    HttpContext.Current.Response.Cookies.Add(userCookie);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// 读取cookies中的用户登陆信息
        /// </summary>
        public static LoginInfo GetCookies()
        {
            LoginInfo info = new LoginInfo();
            HttpCookie userCookie = HttpContext.Current.Request.Cookies["UserLogin"];
            if (userCookie != null)
            {
                if (userCookie.Values.Count > 0)
                {
                    info = new LoginInfo();
                    int value;
                    // A missing field gives 0 or "". A field that fails to decrypt becomes "",
                    // then fails TryParse, so it also ends up as 0.
                    info.UserID = userCookie["UserID"] != null && int.TryParse(DecryptCookies(userCookie["UserID"]), out value) ? value : 0;
                    info.UserName = userCookie["UserName"] != null ? DecryptCookies(userCookie["UserName"]) : "";
                    info.IsOld = userCookie["IsOld"] != null && int.TryParse(DecryptCookies(userCookie["IsOld"]), out value) ? value : 0;
                    info.LevelID = userCookie["LevelID"] != null && int.TryParse(DecryptCookies(userCookie["LevelID"]), out value) ? value : 0;
                    info.UserType = userCookie["UserType"] != null && int.TryParse(DecryptCookies(userCookie["UserType"]), out value) ? value : 0;
                    info.MyGuid = userCookie["myGuid"] != null ? DecryptCookies(userCookie["myGuid"]) : "";
                    info.NewUserName = userCookie["NewUserName"] != null ? DecryptCookies(userCookie["NewUserName"]) : "";
                }
            }

            return info;
        }

        private static string GetCookiesDomain()
        {
            string host = HttpContext.Current.Request.Url.Host.ToLower();
            string domain = "";
            // When the lower-cased host contains one of the two known domain names, the cookie
            // gets that domain with a leading dot so subdomains share it. Otherwise the domain
            // stays empty and the cookie is host-only.
            if (host.IndexOf("shop.example") > -1)
            {
                domain = ".shop.example";
            }
            else if (host.IndexOf("shop-cn.example") > -1)
            {
                domain = ".shop-cn.example";
            }
            return domain;
        }
        #endregion


        public static void LoginOut()
        {
            // Server-side sign-out only happens for a logged-in user, but the cookie is expired in
            // every case.
            if (isLogin())
            {
                Selnotec.SessionState.HttpContext.OnSignOut();
                LoginInfo info = GetCookies();
                UserCenter.LogOut(info.MyGuid, info.UserID);
            }
            // A blank cookie with the same name, the same domain and a past expiry makes the
            // browser drop the stored one. The domain must be chosen exactly as in SetCookies, or
            // the original cookie survives.
            HttpCookie userCookie = new HttpCookie("UserLogin");
            string domain = GetCookiesDomain();
            if (!string.IsNullOrEmpty(domain))
            {
                userCookie.Domain = domain;
            }
            userCookie.Expires = DateTime.Now.AddDays(-1);
            HttpContext.Current.Response.Cookies.Add(userCookie);
        }

        public static string EncryptCookies(string inputText)
        {
            // On failure, Encrypt returns the exception message in place of ciphertext, and
            // DecryptCookies later turns that into "".
            return Encrypt(inputText, ConfigurationManager.AppSettings["CookieKey"]);
        }

        public static string DecryptCookies(string inputText)
        {
            // Null or empty input returns "" before the key setting is read.
            if (string.IsNullOrEmpty(inputText))
                return "";
            return Decrypt(inputText, ConfigurationManager.AppSettings["CookieKey"]);
        }

        private static string Encrypt(string inputText, string strEncrKey)
        {
            byte[] key = new byte[] { };
            // Decrypt declares the same IV, and the two must stay identical for cookies to
            // round-trip.
            byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

            try
            {
                // The key is the UTF-8 bytes of the first 8 characters of CookieKey. DES needs
                // exactly 8 bytes, so a shorter setting or non-ASCII characters make this fail
                // inside the try.
                key = System.Text.Encoding.UTF8.GetBytes(strEncrKey.Substring(0, 8));
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();

                byte[] inputByteArray = System.Text.Encoding.UTF8.GetBytes(inputText);
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateEncryptor(key, IV), System.Security.Cryptography.CryptoStreamMode.Write);

                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                // The default padding fills whole 8-byte blocks, so "12345" (5 bytes) becomes one
                // block and 12 Base64 characters, while an 8-byte input takes two blocks and 24
                // characters.
                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception ex)
            {
                return ex.Message;

            }
        }

        private static string Decrypt(string inputText, string sDecrKey)
        {
            byte[] key = new byte[] { };
            byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };
            byte[] inputByteArray = new byte[inputText.Length];

            try
            {
                key = System.Text.Encoding.UTF8.GetBytes(sDecrKey.Substring(0, 8));
                System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();


                // Non-Base64 input throws FormatException, and a padding error from a wrong key or
                // an altered value throws a cryptographic exception; the catch below turns both
                // into "".
                inputByteArray = Convert.FromBase64String(inputText);

                System.IO.MemoryStream ms = new System.IO.MemoryStream();//保存读出数据，必须进行初始化
                System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, des.CreateDecryptor(key, IV), System.Security.Cryptography.CryptoStreamMode.Write);

                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                return System.Text.Encoding.UTF8.GetString(ms.ToArray());
            }
            catch (Exception)
            {
                return "";

            }
        }
    }
}
