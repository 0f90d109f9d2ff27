/*
 * Runs login and logout against the server on background tasks and keeps what a successful login
 * returns in fields that the getters read later: the user model, work code, token and its expiry.
 * Both calls return at once, and results come only through the IServerCallback, invoked from the
 * task's thread. A getter called right after Login may therefore still see the old values. A reply
 * naming another bound user stores that account for GetBindAccount.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Security.Cryptography;
using BasicModule.Login;
using BasicModule.Account.Model;
using Newtonsoft.Json;

namespace BasicModule.Login
{
    /// <summary>
    ///  表示登录/注销逻辑
    /// </summary>
    class LoginManager
    {
        #region 属性
        /// <summary>
        /// Set only by Login: null before any login, and empty when the reply's data section could
        /// not be read.
        /// </summary>
        internal String code;
        internal UserInfoAPIModel userInfoAPIModel;
        internal string bindAccount;
        internal string _token;
        internal long? _tokenExpiredTime;
        #endregion

        #region 方法

        /// <summary>
        /// 登录操作
        /// </summary>
        /// <param name="parames"></param>
        /// <param name="serverCallBack"></param>
        /// <remarks>返回信息包括：登录状态码，登录者信息（权限），错误原因 </remarks>
        internal void Login(Dictionary<String, object> parames, IServerCallback serverCallBack)
        {
            // Cleared before the task starts, so a later login never keeps an account from an
            // earlier bind reply.
            bindAccount = "";
            Task t1 =new Task(() =>
            {
                string url = "/User/login";
                HttpWebResponse res = HttpHelper.CreatePostHttpResponse(url, parames);
                // A null response counts as a server failure and goes to CallBackFail, not
                // CallBackInCorrect.
                if (res == null)
                {
                    Console.WriteLine("服务器错误");
                    if (serverCallBack != null)
                    {
                        serverCallBack.CallBackFail(null);
                    }
                    return;
                }

                string ret = HttpHelper.GetResponseString(res);
                string erroCode = DataManager.GetState(ret);
                if (erroCode == StateUtils.ERRCODE_OK.ToString())//成功,需要提取用户信息
                {
                    userInfoAPIModel = new UserInfoAPIModel();

                    userInfoAPIModel = DataManager.JsonToModel<UserInfoAPIModel>(ret, "userinfo");
                    if (userInfoAPIModel == null)
                    {
                        serverCallBack.CallBackInCorrect(erroCode, "", null);
                        return;
                    }
                    // parames must hold "password" and "username" keys. The account is stored in
                    // lower case, so "Admin" becomes "admin".
                    userInfoAPIModel.PwdMd5 = parames["password"].ToString();
                    userInfoAPIModel.Account = parames["username"].ToString().ToLower();

                    //从登录返回的结果里获得工作号
                    Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)JsonConvert.DeserializeObject(ret);
                    try
                    {
                        // Code, token and expiry are read in this order. If any of them is
                        // missing, all three are reset together below, and the login is still
                        // reported as correct.
                        code = jo["data"]["code"].ToString();

                        _token = jo["data"]["token"].ToString();
                        _tokenExpiredTime = long.Parse(jo["data"]["expired_at"].ToString());
                        // Missing or unreadable role data leaves the user without roles; it does
                        // not clear the code and token read above.
                        try
                        {
                            Dictionary<string, object> role_permission = DataManager.JsonToModel <Dictionary<string, object> >(ret, "role_permission");
                            List<string> roleList = JsonConvert.DeserializeObject<List<string>>(role_permission["roleList"].ToString());
                            for (int i = 0; i < roleList.Count; i++)
                            {
                                var item = roleList[i];
                                // Each role is appended with a trailing separator, so roles
                                // ["a","b"] add "a;b;" to RoleStr.
                                userInfoAPIModel.RoleStr += item + ";";
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    catch (Exception e)
                    {
                        code = "";
                        _token = "";
                        _tokenExpiredTime = null;
                    }
                    if (serverCallBack != null)
                    {
                        serverCallBack.CallBackCorrect(userInfoAPIModel, parames);
                    }
                }
                else
                {
                    // Only this error code reads data.info; for every other failure bindAccount
                    // stays empty.
                    if (erroCode == StateUtils.ERRCODE_OTHER_USER_BIND.ToString())
                    {

                        Newtonsoft.Json.Linq.JObject jo = (Newtonsoft.Json.Linq.JObject)JsonConvert.DeserializeObject(ret);
                        try
                        {
                            bindAccount = jo["data"]["info"].ToString();
                        }
                        catch (Exception e)
                        {
                            bindAccount = "";
                        }
                    }

                    if (serverCallBack != null)
                    {
                        serverCallBack.CallBackInCorrect(erroCode, "", null);
                    }
                }
            });

            t1.Start();

        }


        /// <summary>
        /// Follows the same pattern as Login: the post runs on a new task and the outcome arrives
        /// through the callback.
        /// </summary>
        internal void Logout(IServerCallback serverCallBack)
        {
            Task t1 = new Task(() =>
            {
                string url = "/User/logout";
                HttpWebResponse res = HttpHelper.CreatePostHttpResponse(url, null);
                if (res == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }

                string ret = HttpHelper.GetResponseString(res);
                string erroCode = DataManager.GetState(ret);
                // The callback runs before DetectionClient.uniqueInstance is cleared, so code
                // inside CallBackCorrect still sees the old instance.
                if (erroCode == "0")
                {
                    serverCallBack.CallBackCorrect(erroCode, null);
                    DetectionClient.uniqueInstance = null;
                }
                else
                    serverCallBack.CallBackInCorrect(erroCode, "", null);
            });

            t1.Start();
        }

        /// <summary>
        /// Returns the model from the most recent successful Login, including its password value
        /// and lower-cased account.
        /// </summary>
        internal UserInfoAPIModel GetLoginUserInfo()
        {
            return userInfoAPIModel;
        }

        internal string GetBindAccount()
        {
            return bindAccount;
        }

        /// <summary>
        /// 获取检查员工作号
        /// </summary>
        /// <returns></returns>
        internal string GetUserInfoCode()
        {
            return code;
        }

        internal string GetToken()
        {
            return _token;
        }

        /// <summary>
        /// Holds the parsed expired_at number; it is null before login or when the login data could
        /// not be read.
        /// </summary>
        internal long? GetTokenExpiredTime()
        {
            return _tokenExpiredTime;
        }
        #endregion
    }
}
