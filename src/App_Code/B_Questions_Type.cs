/*
 * Lists, looks up and adds question types in Questions_Type through SqlHelper, by T_Id or by exact
 * name.
 */
using System.Collections.Generic;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 题型
    /// </summary>
    public class B_Questions_Type
    {
        public List<M_Questions_Type> SelectAll()
        {
            return SqlHelper.Select<M_Questions_Type>("SELECT * FROM Questions_Type ORDER BY T_Id");
        }

        public M_Questions_Type GetSelectById(int id)
        {
            return SqlHelper.SelectOne<M_Questions_Type>("SELECT * FROM Questions_Type WHERE T_Id = ?", id);
        }

        public M_Questions_Type GetSelectByName(string name)
        {
            // A name with no match gives an empty model whose T_Id is 0.
            return SqlHelper.SelectOne<M_Questions_Type>("SELECT * FROM Questions_Type WHERE T_Name = ?", name);
        }

        /// <summary>
        /// Returns the new type's id.
        /// </summary>
        public int GetAdd(M_Questions_Type m)
        {
            // The insert and last_insert_rowid() run on the same connection in one command, so the
            // id returned is the id of this row.
            return SqlHelper.ExecuteInt("INSERT INTO Questions_Type (T_Name) VALUES (?); SELECT last_insert_rowid()", m.T_Name);
        }
    }
}
