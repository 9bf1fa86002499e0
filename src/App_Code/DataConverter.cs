namespace EvreTix.Common
{
    /// <summary>
    /// 类型转换
    /// </summary>
    public static class DataConverter
    {
        /// <summary>
        /// A request value or text as an int; empty, missing or not a number gives 0.
        /// </summary>
        public static int CLng(string input)
        {
            int result;
            return int.TryParse(input, out result) ? result : 0;
        }
    }
}
