/*
 * Holds the error code of a server reply as a string.
 */
using BasicModule.Login;

namespace BasicModule.Login.Model
{
    public class LoginModel
    {
        /// <summary>
        /// 错误编号
        /// </summary>
        public string Errcode { get; set; }
    }
}
