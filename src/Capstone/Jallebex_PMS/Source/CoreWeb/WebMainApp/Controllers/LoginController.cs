using EVROTRA.JALLEBEX.PMS.BAL;
using EVROTRA.JALLEBEX.PMS.Entities;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using WebMainApp.Security;
using System.IO;


namespace WebMainApp.Controllers
{
    public class LoginController : Controller
    {
        // GET: Login
        public ActionResult Login()
        {
            UserObjects UserObj = new UserObjects();

            // These checks run on every visit to the login page, before the form is shown.
            chekdatabase();

            return View(UserObj);
        }

        private void chekdatabase()
        {
            UserDataBAL userbal = new UserDataBAL();
            userbal.CheckAdminRecord();

            RoleBAL rolebal = new RoleBAL();
            rolebal.CheckRolefordbDal();

            PermissionBAL permissionbal = new PermissionBAL();
            permissionbal.checkpermissiontableBAL();

            UserRoleBAL userrolebal = new UserRoleBAL();
            userrolebal.checkuserroletableBAL();

            RolePermissionBAL rolepermissionbal = new RolePermissionBAL();
            rolepermissionbal.check_role_permissiontableBAL();

            // HostingEnvironment.MapPath resolves the folder without the current request, and the
            // folder is created only when it is missing.
            string dir = System.Web.Hosting.HostingEnvironment.MapPath("~/Images/");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        // POST: Login
        [HttpPost]
        public ActionResult Login(UserObjects user)
        {
            UserDataBAL business = new UserDataBAL();

            UserObjects obj = business.Loginwebbal(user);

            // A null result means the credentials did not match; the form is shown again with the
            // posted values.
            if (obj == null)
            {
                this.ViewBag.Error = "Invalid Credentials";
                return View("Login", user);
            }
            savedata(obj);

            // Only the account named "Admin" is sent to the admin page.
            if (obj.UName == "Admin")
            {
                return Redirect("~/Home/Admin");
            }
            else
            {
                return Redirect("~/Home/NormalUser");
            }



        }
        /// <summary>
        /// The old session is cleared first, so a role or permissions from an earlier login cannot
        /// carry over. The role ID from the user-role lookup drives both the role and the
        /// role-permission lookups.
        /// </summary>
        private void savedata(UserObjects result)
        {
            SessionManager.ClearSession();
            SessionManager.user = result;

            UserRoleBAL userrolebal = new UserRoleBAL();
            int roleid =  userrolebal.IsRecordInDbBAL(result.UserID);

            RoleBAL rolebalobj = new RoleBAL();
            RoleObject roleobj = rolebalobj.IsRecordInDbBal(roleid);
            // The role and the permission list are stored only when found; otherwise they remain
            // as ClearSession left them.
            if (roleobj != null)
            {
                SessionManager.role = roleobj;
            }

            RolePermissionBAL rolepermissionbalobj = new RolePermissionBAL();
            List<RolePermissionObject> rolepermissionobj = rolepermissionbalobj.IsRecordInDbBal(roleid);


            PermissionBAL permissionbalobj = new PermissionBAL();
            List<PermissionObject> permissionlist = permissionbalobj.IsRecordInDbBal(rolepermissionobj);
            if(permissionlist!=null)
            SessionManager.permission = permissionlist;
        }


        // GET: Logout
        [HttpGet]
        public ActionResult Logout()
        {

            SessionManager.ClearSession();
            return RedirectToAction("Login");
        }
    }
}
