<%@ WebHandler Language="C#" Class="DefaultHandler" %>
using System.Web;
using System.Web.SessionState;
using Selnotec.login.Rules;
using Selnotec.login.Rules.Struct;
using Selnotec.login.Rules.Users;

/// <summary>
/// ?do=register|login (with name and pwd), who, logout: the rules in their ASP.NET host, answered as plain text
/// </summary>
public class DefaultHandler : IHttpHandler, IRequiresSessionState
{
    public bool IsReusable
    {
        get { return false; }
    }

    public void ProcessRequest(HttpContext context)
    {
        context.Response.ContentType = "text/plain";
        string name = context.Request["name"];
        string pwd = context.Request["pwd"];
        switch (context.Request["do"])
        {
            case "register":
                context.Response.Write(Users.Reg(new Selnotec.login.DatasInfo.DataLayer.DataClasses.Users { UserName = name, UserPwd = pwd }));
                break;
            case "login":
                context.Response.Write(UserLogin.UserLoginMethod(name, pwd, Config.GetUserIP()));
                break;
            case "who":
                if (UserLogin.isLogin())
                {
                    LoginInfo info = UserLogin.GetCookies();
                    context.Response.Write(info.UserName + " " + info.UserID);
                }
                else
                {
                    context.Response.Write("not logged in");
                }
                break;
            case "logout":
                UserLogin.LoginOut();
                context.Response.Write("logged out");
                break;
        }
        context.Response.Write("\n");
    }
}
