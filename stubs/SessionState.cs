// Stand-in for the maker's session library Selnotec.SessionState, which can't be had here:
// the signed-in user is kept in the current ASP.NET session.
namespace Selnotec.SessionState
{
    public class HttpContext
    {
        private const string SignUpKey = "Selnotec.SessionState.UserID";

        public static void OnSignUp(int userId)
        {
            System.Web.HttpContext.Current.Session[SignUpKey] = userId;
        }

        public static bool IsSignUp(int userId)
        {
            object signedUp = System.Web.HttpContext.Current.Session[SignUpKey];
            return signedUp != null && (int)signedUp == userId;
        }

        public static void OnSignOut()
        {
            System.Web.HttpContext.Current.Session.Remove(SignUpKey);
        }
    }
}
