/*
 * Reads knowledge points from Questions_Knowledge through SqlHelper, either a category's list in
 * K_id order or one point by K_id. An unknown id gives an empty model with K_id 0.
 */
using System.Collections.Generic;
using EvreTix.Common;
using EvreTix.Model;

namespace EvreTix.BLL
{
    /// <summary>
    /// 知识点
    /// </summary>
    public class B_Questions_Knowledge
    {
        /// <summary>
        /// The knowledge points of this category.
        /// </summary>
        public List<M_Questions_Knowledge> GetSelectByCid(int categoryId)
        {
            // A category with no points gives an empty list, not null.
            return SqlHelper.Select<M_Questions_Knowledge>("SELECT * FROM Questions_Knowledge WHERE C_id = ? ORDER BY K_id", categoryId);
        }

        public M_Questions_Knowledge GetSelectById(int id)
        {
            return SqlHelper.SelectOne<M_Questions_Knowledge>("SELECT * FROM Questions_Knowledge WHERE K_id = ?", id);
        }
    }
}
