using EVROTRA.JALLEBEX.PMS.Entities;
using System.Collections.Generic;
using System.Linq;

namespace EVROTRA.JALLEBEX.PMS.BAL
{
    // The login's tables: the checks add the Admin user (password "admin"), its role and permission once.
    public class UserDataBAL
    {
        public void CheckAdminRecord()
        {
            // INSERT IGNORE skips a row that would duplicate a unique key, so repeated starts add
            // Admin once only if UName is unique.
            Db.Exec("INSERT IGNORE INTO Users (UName, Password) VALUES ('Admin', 'admin')");
        }

        public UserObjects Loginwebbal(UserObjects user)
        {
            // Null when nothing matches. Password is not selected, so it stays null in the result.
            return Db.Query<UserObjects>("SELECT UserID, UName FROM Users WHERE UName = ? AND Password = ?", user.UName, user.Password).FirstOrDefault();
        }

        public UserObjects GetUserObjectBal(int? id, int userId)
        {
            // Null unless user id shares a group with userId.
            return Db.Query<UserObjects>("SELECT UserID, UName FROM Users WHERE UserID = ? AND UserID IN (SELECT UserID FROM UserGroup WHERE GID IN " + GroupBAL.UserGroupIds + ")", id, userId).FirstOrDefault();
        }
    }

    public class RoleBAL
    {
        public void CheckRolefordbDal()
        {
            Db.Exec("INSERT IGNORE INTO Roles (RoleName) VALUES ('Admin')");
        }

        public RoleObject IsRecordInDbBal(int roleid)
        {
            return Db.Query<RoleObject>("SELECT * FROM Roles WHERE RoleID = ?", roleid).FirstOrDefault();
        }
    }

    public class PermissionBAL
    {
        public void checkpermissiontableBAL()
        {
            Db.Exec("INSERT IGNORE INTO Permissions (PermissionName) VALUES ('All')");
        }

        public List<PermissionObject> IsRecordInDbBal(List<RolePermissionObject> rolepermissions)
        {
            // One query per entry, in list order. An id with no Permissions row contributes
            // nothing.
            return rolepermissions.SelectMany(rp => Db.Query<PermissionObject>("SELECT * FROM Permissions WHERE PermissionID = ?", rp.PermissionID)).ToList();
        }
    }

    public class UserRoleBAL
    {
        public void checkuserroletableBAL()
        {
            // With no column list, the selected columns must follow the UserRoles column order.
            Db.Exec("INSERT IGNORE INTO UserRoles SELECT UserID, RoleID FROM Users, Roles WHERE UName = 'Admin' AND RoleName = 'Admin'");
        }

        // The user's role id, 0 when the user has none.
        public int IsRecordInDbBAL(int userId)
        {
            // FirstOrDefault on int gives 0 when there is no row. With several roles, only the
            // first is returned.
            return Db.Query<RoleObject>("SELECT RoleID FROM UserRoles WHERE UserID = ?", userId).Select(r => r.RoleID).FirstOrDefault();
        }
    }

    public class RolePermissionBAL
    {
        public void check_role_permissiontableBAL()
        {
            // Grants Admin every permission that exists when this runs. Later permissions need
            // another run.
            Db.Exec("INSERT IGNORE INTO RolePermissions SELECT RoleID, PermissionID FROM Roles, Permissions WHERE RoleName = 'Admin'");
        }

        public List<RolePermissionObject> IsRecordInDbBal(int roleid)
        {
            return Db.Query<RolePermissionObject>("SELECT * FROM RolePermissions WHERE RoleID = ?", roleid);
        }
    }
}
