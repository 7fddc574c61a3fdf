/*
 * Lists one department's employees as employeeid and shortname, sorted by shortname, with one
 * parameterised query through Db.Table.
 */
using System.Data;

namespace NsCAPDAL
{
    public class CAPEmpDAL
    {
        /// <summary>EmployeeId, ShortName of a department's staff.</summary>
        public DataTable GetEmployeesList(int DepartmentId)
        {
            return Db.Table("select employeeid, shortname from employees where departmentid=@p0 order by shortname", DepartmentId);
        }
    }
}
