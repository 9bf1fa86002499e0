/*
 * One category row. C_id 0 in an empty model means no match.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 试题分类
    /// </summary>
    public class M_Questions_Class
    {
        public int C_id { get; set; }
        public string C_ClassName { get; set; }
    }
}
