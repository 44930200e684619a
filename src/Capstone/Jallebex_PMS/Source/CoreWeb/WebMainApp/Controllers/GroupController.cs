using EVROTRA.JALLEBEX.PMS.Entities;
using EVROTRA.JALLEBEX.PMS.BAL;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using WebMainApp.Security;

namespace WebMainApp.Controllers
{
    /// <summary>
    /// Every action below runs the same session check and sends a request without a logged-in user
    /// to the login page.
    /// </summary>
    public class GroupController : Controller
    {

        /// <summary>
        /// Returns false when the session has no valid user and leaves a login prompt in TempData
        /// for the next request, so callers redirect rather than render.
        /// </summary>
        private bool checkvalidity()
        {
            if (SessionManager.isValidUser())
            {
                return true;
            }

            TempData["ErrorLogin"] = "Please Login ";
            return false;

        }

        // GET: Group
        public ActionResult Group()
        {
            if (checkvalidity())
            {


                CmplexGroupDTO complex = new CmplexGroupDTO();
                GroupBAL business = new GroupBAL();
                // Lists only the groups tied to the current user's name.
                complex.GroupList = business.GetAllRecordsBal(SessionManager.user.UName);
                return View(complex);

            }
            else
            {
                return Redirect("/Login/Login");
            }
        }


        // POST: Group
        [HttpPost]
        [ActionName("CreateGroup")]
        public ActionResult Group(GroupObject gobj)
        {
            if (checkvalidity())
            {
                // Creator, time and active flag are set here from the session, so any posted
                // values are overwritten.
                gobj.CreatedBy = SessionManager.user.UName;
                gobj.CreatedOn = DateTime.Now;
                gobj.IsActive = true;
                // A blank level becomes 1.
                if (gobj.Level == null)
                {
                    gobj.Level = 1;
                }
                GroupBAL business = new GroupBAL();

                // The creator is added as an active member only after a successful insert, using
                // gobj.GID as it stands after InsertRecordBal returns.
                if (business.InsertRecordBal(gobj))
                {
                    UserGroupBAL usergbal = new UserGroupBAL();
                    UserGroupObject usergobj = new UserGroupObject();
                    usergobj.UserID = SessionManager.user.UserID;
                    usergobj.GID = gobj.GID;
                    usergobj.IsActive = true;
                    usergbal.InsertRecordBAL(usergobj);
                    // Calls the action directly, so the info view gets the posted object and the
                    // session check runs again.
                    return ShowGroupInfo(gobj);
                }
                else
                {
                    ViewBag.Msg = "Error in Group Creation see all parameters";
                    CmplexGroupDTO complex = new CmplexGroupDTO();
                    complex.GroupObject = gobj;
                    // On failure the Group view is shown again with the posted values; GroupList
                    // is not filled here.
                    return View("Group", complex);
                }
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }


        public ActionResult ShowGroupInfo(GroupObject obj)
        {
            if (checkvalidity())
            {

                return View("ShowGroupInfo", obj);
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }


        /// <summary>
        /// Shares the Group view but fills its list from the supervisor lookup by user ID rather
        /// than by user name.
        /// </summary>
        [ActionName("Groups")]
        public ActionResult SuperVisorGroup()
        {
            if (checkvalidity())
            {
                CmplexGroupDTO complex = new CmplexGroupDTO();
                GroupBAL business = new GroupBAL();
                complex.GroupList = business.GetSupervisorRecordDropdownBal(SessionManager.user.UserID);
                return View("Group", complex);
            }
            else
            {
                return Redirect("/Login/Login");
            }

        }


        /// <summary>
        /// The string parameter only gives this overload a signature distinct from the
        /// parameterless one; the ShowGroups action name selects it.
        /// </summary>
        [ActionName("ShowGroups")]
        public ActionResult SuperVisorGroup(string Other)
        {
            if (checkvalidity())
            {
                GroupBAL business = new GroupBAL();
                List<GroupObject> GroupList = business.GetSupervisorRecordShowBal(SessionManager.user.UserID);
                return View("ShowGroup", GroupList);
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }

        public ActionResult DeleteGroup()
        {
            if (checkvalidity())
            {
                GroupBAL gr = new GroupBAL();
                List<GroupObject> list = gr.GetAllRecordsBal(SessionManager.user.UName);
                return View(list);
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }
        // POST: DeleteGroup
        [HttpPost]
        public ActionResult DeleteGroup(int GID)
        {
            if (checkvalidity())
            {
                GroupBAL business = new GroupBAL();

                // The user name is passed with the ID, and the list is reloaded whether or not the
                // delete succeeded, so the view always shows the current groups.
                bool res = business.DeleteRecordBal(GID, SessionManager.user.UName);

                if (res)
                {
                    ViewBag.Gdeleted = "Group Deleted";
                }
                else
                {
                    ViewBag.Gdeleted = "Group Deletion error";
                }
                List<GroupObject> list = business.GetAllRecordsBal(SessionManager.user.UName);
                return View(list);
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }

        public ActionResult ShowGroup()
        {
            if (checkvalidity())
            {
                string username = SessionManager.user.UName;
                ComplexBAL business = new ComplexBAL();
                List<GroupObject> list = business.GetGroupsBAL(username);
                return View(list);
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }


        /// <summary>
        /// id may be null and is passed through unchanged together with the current user's ID.
        /// </summary>
        public ActionResult GetSubGroupUser(int? id)
        {

            if (checkvalidity())
            {
                ComplexBAL business = new ComplexBAL();
                List<GroupObject> groups = business.GetSubGroupBAL(id, SessionManager.user.UserID);
                List<UserObjects> users = business.GetSubGroupUserBAL(id, SessionManager.user.UserID);
                ComplexUserGroupDTO complex = new ComplexUserGroupDTO();
                complex.UserList = users;
                complex.GroupList = groups;
                return View(complex);
            }
            else
            {
                return Redirect("/Login/Login");
            }

        }


        public ActionResult UserInfo(int? id)
        {
            if (checkvalidity())
            {
                UserDataBAL business = new UserDataBAL();
                UserObjects user = business.GetUserObjectBal(id, SessionManager.user.UserID);
                return View(user);
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }
    }
}
