/*
 * Carries the login fields that UserLogin.GetCookies decodes from the login cookie and that
 * isLogin and LoginOut read back. Because it is a struct, an unfilled instance has UserID 0 and
 * null strings, and each assignment copies the whole value.
 */
namespace Selnotec.login.Rules.Struct
{
    /// <summary>
    /// 用户登陆信息
    /// </summary>
    public struct LoginInfo
    {
        private int _userid;
        private string _username;
        private int _UserType;
        private int _levelid;
        private int _isold;
        private string _newusername;
        /// <summary>
        /// MyGuid holds the identifier created at each login; it is passed with UserID to the
        /// UserCenter login check and to the logout call.
        /// </summary>
        private string _myguid;

        public int UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }

        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }

        public int UserType
        {
            get { return _UserType; }
            set { _UserType = value; }
        }

        public int LevelID
        {
            get { return _levelid; }
            set { _levelid = value; }
        }

        public int IsOld
        {
            get { return _isold; }
            set { _isold = value; }
        }

        public string NewUserName
        {
            get { return _newusername; }
            set { _newusername = value; }
        }

        public string MyGuid
        {
            get { return _myguid; }
            set { _myguid = value; }
        }
    }
}
