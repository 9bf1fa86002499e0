/*
 * One Questions row. SqlHelper fills each property from the column of the same name, and
 * B_Questions binds the properties in order to its INSERT and UPDATE.
 */
using System;

namespace EvreTix.Model
{
    /// <summary>
    /// 试题
    /// </summary>
    [Serializable]
    public class M_Questions
    {
        /// <summary>
        /// Set by the database. It is 0 in the empty model returned when no row matched.
        /// </summary>
        public int p_id { get; set; }
        public string p_title { get; set; }
        public string p_Content { get; set; }
        /// <summary>分类ID</summary>
        public int p_Class { get; set; }
        /// <summary>题型ID</summary>
        public int p_Type { get; set; }
        /// <summary>难度, 1 to 5</summary>
        public int p_Difficulty { get; set; }
        public int p_Order { get; set; }
        /// <summary>试卷ID, 0 for none</summary>
        public int Paper_Id { get; set; }
        public string p_Answer { get; set; }
        /// <summary>知识点ID</summary>
        public int p_Knowledge { get; set; }
        /// <summary>录入者</summary>
        public string p_Inputer { get; set; }
        /// <summary>
        /// Written only on insert. GetUpdate writes neither this, p_Views nor p_Inputer.
        /// </summary>
        public DateTime p_CreateTime { get; set; }
        public int p_Views { get; set; }
    }
}
