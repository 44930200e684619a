using EVROTRA.JALLEBEX.PMS.Entities;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;

namespace WebMainApp.Security
{
    // The logged-in visitor's user, role and permissions, kept in that visitor's ASP.NET session.
    public static class SessionManager
    {
        /// <summary>
        /// Valid only inside a request that has session state. HttpContext.Current is null
        /// elsewhere.
        /// </summary>
        private static HttpSessionState Session { get { return HttpContext.Current.Session; } }

        /// <summary>
        /// Null until a value is stored in this session.
        /// </summary>
        public static UserObjects user { get { return (UserObjects)Session["user"]; } set { Session["user"] = value; } }
        public static RoleObject role { get { return (RoleObject)Session["role"]; } set { Session["role"] = value; } }
        public static List<PermissionObject> permission { get { return (List<PermissionObject>)Session["permission"]; } set { Session["permission"] = value; } }

        public static bool isValidUser()
        {
            return user != null;
        }

        public static void ClearSession()
        {
            // Removes every key but keeps the session. isValidUser then returns false.
            Session.Clear();
        }
    }
}
