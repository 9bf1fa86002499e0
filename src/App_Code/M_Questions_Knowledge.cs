/*
 * One knowledge point row, filled by SqlHelper by column name.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 知识点
    /// </summary>
    public class M_Questions_Knowledge
    {
        public int K_id { get; set; }
        public string K_name { get; set; }
    }
}
