/*
 * One Papers_System row, filled by SqlHelper from the columns of the same names.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 试卷
    /// </summary>
    public class M_Papers_System
    {
        public int Id { get; set; }
        public string P_name { get; set; }
        public int P_type { get; set; }
    }
}
