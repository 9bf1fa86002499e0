using System;
using System.Configuration;
using System.Web;

namespace EvreTix.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class function
    {
        /// <summary>
        /// Answers with an error page that shows the message, and ends the response.
        /// </summary>
        public static void WriteErrMsg(string msg)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.Write("<html><head><meta charset=\"utf-8\" /><title>错误信息</title></head><body><h3>错误信息</h3><p>"
                + HttpUtility.HtmlEncode(msg) + "</p><a href='javascript:history.back()'>返回</a></body></html>");
            response.End();
        }

        /// <summary>
        /// 后台访问规则: the client's address must be one of AllowIP in web.config; none set allows every address.
        /// </summary>
        public static void AccessRule()
        {
            string allow = ConfigurationManager.AppSettings["AllowIP"];
            if (string.IsNullOrEmpty(allow))
            {
                return;
            }
            string ip = HttpContext.Current.Request.UserHostAddress;
            if (Array.IndexOf(allow.Replace(" ", "").Split(','), ip) < 0)
            {
                WriteErrMsg("您的IP地址(" + ip + ")不允许访问管理后台!");
            }
        }
    }
}
