using EVROTRA.JALLEBEX.PMS.Entities;
using System.Collections.Generic;
using System.Data.Odbc;

namespace EVROTRA.JALLEBEX.PMS.BAL
{
    public class GroupBAL
    {
        /// <summary>
        /// The trailing space lets a WHERE or JOIN be appended directly.
        /// </summary>
        internal const string Select = "SELECT g.* FROM GroupInfo g ";
        // The GIDs of the groups that the user of its "?" belongs to.
        internal const string UserGroupIds = "(SELECT GID FROM UserGroup WHERE UserID = ?)";

        // The groups that the user created.
        public List<GroupObject> GetAllRecordsBal(string uname)
        {
            return Db.Query<GroupObject>(Select + "WHERE CreatedBy = ? ORDER BY GID", uname);
        }

        // Stores the group and sets its GID; false when the row can't be stored (e.g. no name).
        public bool InsertRecordBal(GroupObject g)
        {
            try
            {
                // GID comes from LAST_INSERT_ID on the insert's connection.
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
            return Db.Query<GroupObject>(Select + "JOIN UserGroup u ON u.GID = g.GID WHERE u.UserID = ? ORDER BY GID", userId);
        }

        public List<GroupObject> GetSupervisorRecordDropdownBal(int userId)
        {
            return GetSupervisorRecordShowBal(userId);
        }

        // Deletes the group only when that user created it.
        public bool DeleteRecordBal(int gid, string uname)
        {
            // False when the group does not exist or another user created it.
            return Db.Exec("DELETE FROM GroupInfo WHERE GID = ? AND CreatedBy = ?", gid, uname) > 0;
        }
    }

    public class UserGroupBAL
    {
        public void InsertRecordBAL(UserGroupObject ug)
        {
            // An OdbcException from this insert propagates, unlike in InsertRecordBal.
            Db.Exec("INSERT INTO UserGroup (UserID, GID, IsActive) VALUES (?, ?, ?)", ug.UserID, ug.GID, ug.IsActive);
        }
    }

    public class ComplexBAL
    {
        public List<GroupObject> GetGroupsBAL(string uname)
        {
            return new GroupBAL().GetAllRecordsBal(uname);
        }

        public List<GroupObject> GetSubGroupBAL(int? id, int userId)
        {
            // Arguments fill the placeholders in order: id, then userId. Subgroups come back only
            // when the parent is a group of the user. A null id never equals ParentGID, so it
            // gives an empty list.
            return Db.Query<GroupObject>(GroupBAL.Select + "WHERE ParentGID = ? AND ParentGID IN " + GroupBAL.UserGroupIds + " ORDER BY GID", id, userId);
        }

        public List<UserObjects> GetSubGroupUserBAL(int? id, int userId)
        {
            // Lists a group's users only when userId belongs to that group. A null id gives an
            // empty list.
            return Db.Query<UserObjects>("SELECT u.UserID, UName FROM Users u JOIN UserGroup g ON g.UserID = u.UserID WHERE g.GID = ? AND g.GID IN " + GroupBAL.UserGroupIds + " ORDER BY u.UserID", id, userId);
        }
    }
}
