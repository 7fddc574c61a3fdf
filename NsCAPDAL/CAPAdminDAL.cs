using System.Data;

namespace NsCAPDAL
{
    public class CAPAdminDAL
    {
        /// <summary>DepartmentId, DepartmentName: every department for 0, else that one.</summary>
        public DataTable GetDepartments(int DepartmentId)
        {
            return Db.Table("select departmentid, departmentname from departments where @p0=0 or departmentid=@p0 order by departmentname", DepartmentId);
        }
    }
}
