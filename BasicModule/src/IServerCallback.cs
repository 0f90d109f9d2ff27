/*
 * Callback contract with three outcomes: a correct response, an error code with an optional
 * message, or a failure, each optionally carrying the caller's parameters.
 */
using System.Collections.Generic;

namespace BasicModule
{
    /// <summary>
    /// 接口通用回调接口
    /// </summary>
    public interface IServerCallback
    {
        void CallBackCorrect(object response, Dictionary<string, object> parames = null);
        void CallBackInCorrect(string errorCode, string errorMg = "", Dictionary<string, object> parames=null);
        void CallBackFail(Dictionary<string, object> parames=null);
    }
}
