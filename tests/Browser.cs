/*
 * Gives rule code an HttpContext.Current, request cookies and a session outside a web server. One
 * Browser owns a cookie jar and one in-process session. Each Next builds a new HttpContext, moves
 * the previous response's live cookies into the jar and sends them as request cookies. It also
 * attaches the same session, so a value set on one request is seen on the next.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selnotec.login.Rules.Tests
{
    /// <summary>
    /// plays the ASP.NET host: each Next() is a new request that carries the cookies of the last response and the same session
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Cookies that survive between requests, keyed by name.
        /// </summary>
        private readonly HttpCookieCollection jar = new HttpCookieCollection();
        /// <summary>
        /// One session for the Browser's whole life: a new GUID id, a 20-minute timeout, marked
        /// new, cookie mode, in-process and writable.
        /// </summary>
        private readonly HttpSessionStateContainer session = new HttpSessionStateContainer(Guid.NewGuid().ToString(), new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
        /// <summary>
        /// The request now in progress; null only before the first Next.
        /// </summary>
        private HttpContext current;

        static Browser()
        {
            // what Mono's host sets: without these HttpCookie throws, and web.config is not read from the app's folder
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
            AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        }

        public Browser()
        {
            Next();
        }

        public void Next()
        {
            if (current != null)
            {
                foreach (string name in current.Response.Cookies.AllKeys)
                {
                    HttpCookie cookie = current.Response.Cookies[name];
                    // An earlier cookie of the same name is dropped first, so a response can
                    // replace a cookie or, by expiring it, delete it.
                    jar.Remove(name);
                    // Expires left at MinValue marks a session cookie, which is kept; a past date,
                    // as set on logout, drops the cookie.
                    if (cookie.Expires == DateTime.MinValue || cookie.Expires > DateTime.Now)
                    {
                        jar.Add(cookie);
                    }
                }
            }
            // Requests Default.aspx with an empty query; the page output goes to a StringWriter
            // that is never read.
            current = new HttpContext(new SimpleWorkerRequest("Default.aspx", "", new StringWriter()));
            foreach (string name in jar.AllKeys)
            {
                current.Request.Cookies.Add(jar[name]);
            }
            // The same session container is attached each time, so session values carry across
            // requests.
            SessionStateUtility.AddHttpSessionStateToContext(current, session);
            // Code under test reads the request through this static.
            HttpContext.Current = current;
        }

        public static string NewName()
        {
            // A "u" followed by the first 12 hex digits of a new GUID, 13 characters in all.
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }
    }
}
