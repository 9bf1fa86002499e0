using System.Collections.Generic;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 试卷
    /// </summary>
    public class B_Papers_System
    {
        public List<M_Papers_System> GetSelect_All()
        {
            return SqlHelper.Select<M_Papers_System>("SELECT * FROM Papers_System ORDER BY Id");
        }

        /// <summary>
        /// The paper with m's Id when it is above 0, else the one named m.P_name.
        /// </summary>
        public M_Papers_System GetSelectByM_Ps(M_Papers_System m)
        {
            if (m.Id > 0)
            {
                return SqlHelper.SelectOne<M_Papers_System>("SELECT * FROM Papers_System WHERE Id = ?", m.Id);
            }
            return SqlHelper.SelectOne<M_Papers_System>("SELECT * FROM Papers_System WHERE P_name = ?", m.P_name);
        }

        /// <summary>
        /// Returns the new paper's id.
        /// </summary>
        public int GetInsert(M_Papers_System m)
        {
            return SqlHelper.ExecuteInt("INSERT INTO Papers_System (P_name, P_type) VALUES (?, ?); SELECT last_insert_rowid()", m.P_name, m.P_type);
        }
    }
}
