using System;
using System.Collections.Generic;

namespace EVROTRA.JALLEBEX.PMS.Entities
{
    /// <summary>
    /// Queries select only UserID and UName, so Password is filled only from login input.
    /// </summary>
    public class UserObjects
    {
        public int UserID { get; set; }
        public string UName { get; set; }
        public string Password { get; set; }
    }

    public class RoleObject
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
    }

    public class PermissionObject
    {
        public int PermissionID { get; set; }
        public string PermissionName { get; set; }
    }

    public class RolePermissionObject
    {
        public int RoleID { get; set; }
        public int PermissionID { get; set; }
    }

    /// <summary>
    /// Filled by SELECT * on Processes, so names must equal the columns exactly, keyStroke and
    /// P_Hieght included.
    /// </summary>
    public class ProcessObject
    {
        public int Id { get; set; }
        public int ProcessId { get; set; }
        public string ProcessName { get; set; }
        public string ProcessTitle { get; set; }
        public int UserId { get; set; }
        public DateTime StartActiveTime { get; set; }
        public DateTime EndActiveTime { get; set; }
        public int keyStroke { get; set; }
        public int P_Hieght { get; set; }
        public int P_Width { get; set; }
        public int MouseUseCount { get; set; }
        public int MouseTime { get; set; }
        public string MachineName { get; set; }
    }

    public class ImageObject
    {
        public string FileName { get; set; }
    }

    public class CmplexProcess_imgDTO
    {
        public List<ProcessObject> ProcessData { get; set; }
        public List<ImageObject> ImgData { get; set; }
    }

    /// <summary>
    /// Filled from g.*, so every GroupInfo column needs a property here.
    /// </summary>
    public class GroupObject
    {
        public int GID { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Nullable so a NULL column maps. Db unwraps it to int when converting.
        /// </summary>
        public int? ParentGID { get; set; }
        public int? Level { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedOn { get; set; }
        public bool IsActive { get; set; }
    }

    public class CmplexGroupDTO
    {
        public List<GroupObject> GroupList { get; set; }
        public GroupObject GroupObject { get; set; }
    }

    public class UserGroupObject
    {
        public int UserID { get; set; }
        public int GID { get; set; }
        public bool IsActive { get; set; }
    }

    public class ComplexUserGroupDTO
    {
        public List<UserObjects> UserList { get; set; }
        public List<GroupObject> GroupList { get; set; }
    }
}
