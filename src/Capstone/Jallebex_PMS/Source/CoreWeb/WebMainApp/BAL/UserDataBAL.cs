using EVROTRA.JALLEBEX.PMS.Entities;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace EVROTRA.JALLEBEX.PMS.BAL
{
    // The login's tables: the checks add the Admin user (password "admin"), its role and permission once.
    public class UserDataBAL
    {
        internal static UserObjects Map(IDataRecord r)
        {
            return new UserObjects { UserID = r.GetInt32(0), UName = r.GetString(1) };
        }

        public void CheckAdminRecord()
        {
            Db.Exec("INSERT IGNORE INTO Users (UName, Password) VALUES ('Admin', 'admin')");
        }

        public UserObjects Loginwebbal(UserObjects user)
        {
            return Db.Query("SELECT UserID, UName FROM Users WHERE UName = ? AND Password = ?", Map, user.UName, user.Password).FirstOrDefault();
        }

        public UserObjects GetUserObjectBal(int? id)
        {
            return Db.Query("SELECT UserID, UName FROM Users WHERE UserID = ?", Map, id).FirstOrDefault();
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
            return Db.Query("SELECT RoleID, RoleName FROM Roles WHERE RoleID = ?",
                r => new RoleObject { RoleID = r.GetInt32(0), RoleName = r.GetString(1) }, roleid).FirstOrDefault();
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
            return rolepermissions.SelectMany(rp => Db.Query("SELECT PermissionID, PermissionName FROM Permissions WHERE PermissionID = ?",
                r => new PermissionObject { PermissionID = r.GetInt32(0), PermissionName = r.GetString(1) }, rp.PermissionID)).ToList();
        }
    }

    public class UserRoleBAL
    {
        public void checkuserroletableBAL()
        {
            Db.Exec("INSERT IGNORE INTO UserRoles SELECT UserID, RoleID FROM Users, Roles WHERE UName = 'Admin' AND RoleName = 'Admin'");
        }

        // The user's role id, 0 when the user has none.
        public int IsRecordInDbBAL(int userId)
        {
            return Db.Query("SELECT RoleID FROM UserRoles WHERE UserID = ?", r => r.GetInt32(0), userId).FirstOrDefault();
        }
    }

    public class RolePermissionBAL
    {
        public void check_role_permissiontableBAL()
        {
            Db.Exec("INSERT IGNORE INTO RolePermissions SELECT RoleID, PermissionID FROM Roles, Permissions WHERE RoleName = 'Admin'");
        }

        public List<RolePermissionObject> IsRecordInDbBal(int roleid)
        {
            return Db.Query("SELECT RoleID, PermissionID FROM RolePermissions WHERE RoleID = ?",
                r => new RolePermissionObject { RoleID = r.GetInt32(0), PermissionID = r.GetInt32(1) }, roleid);
        }
    }
}
