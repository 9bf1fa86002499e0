using System.Collections.Generic;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 试题
    /// </summary>
    public class B_Questions
    {
        public M_Questions GetSelect(int id)
        {
            return SqlHelper.SelectOne<M_Questions>("SELECT * FROM Questions WHERE p_id = ?", id);
        }

        /// <summary>
        /// The question with exactly this title and content.
        /// </summary>
        public M_Questions GetSelectByCon(string title, string content)
        {
            return SqlHelper.SelectOne<M_Questions>("SELECT * FROM Questions WHERE p_title = ? AND p_Content = ?", title, content);
        }

        /// <summary>
        /// Returns the new question's id.
        /// </summary>
        public int GetInsert(M_Questions m)
        {
            return SqlHelper.ExecuteInt("INSERT INTO Questions (p_title, p_Content, p_Class, p_Type, p_Difficulty, p_Order, Paper_Id, p_Answer, p_Knowledge, p_Inputer, p_CreateTime, p_Views)"
                + " VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?); SELECT last_insert_rowid()",
                m.p_title, m.p_Content, m.p_Class, m.p_Type, m.p_Difficulty, m.p_Order, m.Paper_Id, m.p_Answer, m.p_Knowledge, m.p_Inputer, m.p_CreateTime, m.p_Views);
        }

        /// <summary>
        /// Every question, in p_Order then p_id order.
        /// </summary>
        public List<M_Questions> SelectQuestions()
        {
            return SqlHelper.Select<M_Questions>("SELECT * FROM Questions ORDER BY p_Order, p_id");
        }

        /// <summary>
        /// This paper's questions, in p_Order then p_id order.
        /// </summary>
        public List<M_Questions> GetSelectByPId(int paperId)
        {
            return SqlHelper.Select<M_Questions>("SELECT * FROM Questions WHERE Paper_Id = ? ORDER BY p_Order, p_id", paperId);
        }

        /// <summary>
        /// Deletes the question with this p_id; true when it went.
        /// </summary>
        public bool DeleteByGroupID(int id)
        {
            return SqlHelper.ExecuteInt("DELETE FROM Questions WHERE p_id = ?; SELECT changes()", id) > 0;
        }

        public bool GetUpdate(M_Questions m)
        {
            return SqlHelper.ExecuteInt("UPDATE Questions SET p_title = ?, p_Content = ?, p_Class = ?, p_Type = ?, p_Difficulty = ?, p_Order = ?, Paper_Id = ?, p_Answer = ?, p_Knowledge = ?"
                + " WHERE p_id = ?; SELECT changes()",
                m.p_title, m.p_Content, m.p_Class, m.p_Type, m.p_Difficulty, m.p_Order, m.Paper_Id, m.p_Answer, m.p_Knowledge, m.p_id) > 0;
        }
    }
}
