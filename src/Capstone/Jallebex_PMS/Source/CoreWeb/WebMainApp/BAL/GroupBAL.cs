using EVROTRA.JALLEBEX.PMS.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;

namespace EVROTRA.JALLEBEX.PMS.BAL
{
    public class GroupBAL
    {
        internal const string Select = "SELECT g.GID, GroupName, ParentGID, Level, CreatedBy, CreatedOn, g.IsActive FROM GroupInfo g ";

        internal static GroupObject Map(IDataRecord r)
        {
            return new GroupObject
            {
                GID = r.GetInt32(0), GroupName = r.GetString(1), ParentGID = r[2] as int?, Level = r[3] as int?,
                CreatedBy = r.GetString(4), CreatedOn = r.GetDateTime(5), IsActive = Convert.ToBoolean(r[6])
            };
        }

        // The groups that the user created.
        public List<GroupObject> GetAllRecordsBal(string uname)
        {
            return Db.Query(Select + "WHERE CreatedBy = ? ORDER BY GID", Map, uname);
        }

        // Stores the group and sets its GID; false when the row can't be stored (e.g. no name).
        public bool InsertRecordBal(GroupObject g)
        {
            try
            {
                g.GID = Db.Insert("INSERT INTO GroupInfo (GroupName, ParentGID, Level, CreatedBy, CreatedOn, IsActive) VALUES (?, ?, ?, ?, ?, ?)",
                    g.GroupName, g.ParentGID, g.Level, g.CreatedBy, g.CreatedOn, g.IsActive);
                return true;
            }
            catch (OdbcException)
            {
                return false;
            }
        }

        // The groups that the user is a member of.
        public List<GroupObject> GetSupervisorRecordShowBal(int userId)
        {
            return Db.Query(Select + "JOIN UserGroup u ON u.GID = g.GID WHERE u.UserID = ? ORDER BY GID", Map, userId);
        }

        public List<GroupObject> GetSupervisorRecordDropdownBal(int userId)
        {
            return GetSupervisorRecordShowBal(userId);
        }

        // Deletes the group only when that user created it.
        public bool DeleteRecordBal(int gid, string uname)
        {
            return Db.Exec("DELETE FROM GroupInfo WHERE GID = ? AND CreatedBy = ?", gid, uname) > 0;
        }
    }

    public class UserGroupBAL
    {
        public void InsertRecordBAL(UserGroupObject ug)
        {
            Db.Exec("INSERT INTO UserGroup (UserID, GID, IsActive) VALUES (?, ?, ?)", ug.UserID, ug.GID, ug.IsActive);
        }
    }

    public class ComplexBAL
    {
        public List<GroupObject> GetGroupsBAL(string uname)
        {
            return new GroupBAL().GetAllRecordsBal(uname);
        }

        public List<GroupObject> GetSubGroupBAL(int? id)
        {
            return Db.Query(GroupBAL.Select + "WHERE ParentGID = ? ORDER BY GID", GroupBAL.Map, id);
        }

        public List<UserObjects> GetSubGroupUserBAL(int? id)
        {
            return Db.Query("SELECT u.UserID, UName FROM Users u JOIN UserGroup g ON g.UserID = u.UserID WHERE g.GID = ? ORDER BY u.UserID",
                UserDataBAL.Map, id);
        }
    }
}
