using System.Data;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 试题分类
    /// </summary>
    public class B_Questions_Class
    {
        /// <summary>
        /// C_id and C_ClassName of the categories under this parent, 0 for the top.
        /// </summary>
        public DataTable GetSelectByC_ClassId(int parentId)
        {
            return SqlHelper.ExecuteTable("SELECT C_id, C_ClassName FROM Questions_Class WHERE C_ClassId = ? ORDER BY C_id", parentId);
        }

        public M_Questions_Class GetSelect(int id)
        {
            return SqlHelper.SelectOne<M_Questions_Class>("SELECT * FROM Questions_Class WHERE C_id = ?", id);
        }
    }
}
