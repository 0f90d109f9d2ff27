/*
 * Sends account requests to the server and reports each outcome through an IServerCallback. The
 * requests cover the data sync and data processing switches, the version check, changing and
 * confirming the password, the user record, renaming and unbinding a device. Each request method
 * POSTs its dictionary to a fixed path inside a background task and returns at once. A missing
 * response calls CallBackFail(null). Otherwise the state code parsed from the body chooses between
 * CallBackCorrect, which gets the raw body and the same dictionary, and CallBackInCorrect, which
 * gets the state. The version check and the user record also parse the body into fields, which the
 * two getters return.
 */
using BasicModule.Account.Model;
using System;
using System.Threading.Tasks;
using System.Net;
using System.Collections.Generic;

namespace BasicModule.Account
{
    /// <summary>
    /// 账户模块业务类
    /// </summary>
    public class AccountManager
    {
        //版本
        VersionAPIModel versionModel;
        //用户详细实体类
        UserInfoAPIModel userInfoModel;

        /// <summary>
        /// Turns the data sync switch on the server on or off with the given parameters; the answer
        /// arrives only through the callback.
        /// </summary>
        internal void SetDataSyncSwitch(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // The task is created unstarted and queued on the current task scheduler by Start. The
            // caller therefore gets control back before the request is sent, and the callback runs
            // on whatever thread executes the task.
            Task thread = new Task(() =>
            {
                string uri = "/User/setDataSyncSwitch";
                // A null response is the only case reported through CallBackFail, and no body is
                // read.
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                // The state code is taken from the response body and compared as a string.
                string state = DataManager.GetState(ret);
                // Success here is judged against StateUtils.ERRCODE_OK converted to a string,
                // while the other request methods compare with the literal "0".
                if (state == StateUtils.ERRCODE_OK.ToString())
                {
                    // Hands back the unparsed response body along with the same dictionary the
                    // caller passed in.
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else
                {
                    // Any state other than the success code is passed through unchanged, so the
                    // caller decides what each code means.
                    serverCallBack.CallBackInCorrect(state);
                }
            });
            thread.Start();
        }

        /// <summary>
        /// Same request, state check and callback flow as SetDataSyncSwitch, posted to the data
        /// processing switch path instead.
        /// </summary>
        internal void SetDataProcessSwitch(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            Task thread = new Task(() =>
            {
                string uri = "/User/setDataProcessSwitch";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(ret);
                if (state == StateUtils.ERRCODE_OK.ToString())
                {
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(state);
                }
            });
            thread.Start();
        }

        /// <summary>
        /// 检查版本更新
        /// </summary>
        /// <param name="parames">参数</param>
        /// <param name="serverCallBack">回调接口</param>
        internal void CheckVersionUpdate(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // The field is replaced with an empty model before the task starts. Until the request
            // succeeds, GetVersionModel returns this empty instance rather than an earlier result,
            // and it stays empty if the request fails or is rejected.
            versionModel = new VersionAPIModel();
            Task thread = new Task(() =>
            {
                string uri = "/Version/checkVersionUpdate";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(ret);
                // Only state "0" counts as success; the parsed model is stored before the callback
                // fires.
                if (state == "0")
                {
                    //版本信息
                    versionModel = DataManager.JsonToVersionAPIModel(ret);
                    // Because versionModel is assigned on the line above, a success handler can
                    // already call GetVersionModel and see the parsed result.
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else serverCallBack.CallBackInCorrect(state);
            });
            thread.Start();
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="parames">参数</param>
        /// <param name="serverCallBack">回调接口</param>
        internal void ChangePassword(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // Sends the password change; the body is only checked for its state and not parsed
            // into a model.
            Task thread = new Task(() =>
            {
                string uri = "/User/changePassword";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(ret);
                if (state == "0")
                {
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else serverCallBack.CallBackInCorrect(state);
            });
            thread.Start();
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <param name="parames">参数</param>
        /// <param name="serverCallBack">回调接口</param>
        internal void LoadUserRecord(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // Reset to an empty model first, as in CheckVersionUpdate. GetUserInfoModel returns
            // this empty instance while the request is running and after a failure.
            userInfoModel = new UserInfoAPIModel();
            Task thread = new Task(() =>
            {
                string uri = "/User/getUserRecord";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(ret);
                if (state == "0")
                {
                    //用户实体
                    userInfoModel = DataManager.JsonToUserInfoAPIModel(ret);
                    // userInfoModel is assigned just before this call, so a success handler can
                    // read it through GetUserInfoModel.
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else serverCallBack.CallBackInCorrect(state);
            });
            thread.Start();
        }

        /// <summary>
        /// 更改名字
        /// </summary>
        /// <param name="parames">参数</param>
        /// <param name="serverCallBack">回调接口</param>
        internal void UpdateName(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // Renames the user through the same POST, state check and callback flow; nothing is
            // cached locally.
            Task thread = new Task(() =>
            {
                string uri = "/User/updateName";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(ret);
                if (state == "0")
                {
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else serverCallBack.CallBackInCorrect(state);
            });
            thread.Start();
        }

        /// <summary>
        /// 解绑设备
        /// </summary>
        /// <param name="parames">参数</param>
        /// <param name="serverCallBack">回调接口</param>
        internal void UnbindDevice(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // Unbinds a device with the same flow; the dictionary is sent as-is, so it must
            // already hold whatever fields the server expects.
            Task thread = new Task(() =>
            {
                string uri = "/User/unbindDevice";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(ret);
                if (state == "0")
                {
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else serverCallBack.CallBackInCorrect(state);
            });
            thread.Start();
        }


        /// <summary>
        /// 确认密码
        /// </summary>
        /// <param name="parames">参数</param>
        /// <param name="serverCallBack">回调接口</param>
        internal void ConfirmPassword(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // Checks the password on the server; success and rejection are told apart only by the
            // state code.
            Task thread = new Task(() =>
            {
                string uri = "/User/confirmPassword";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(uri, parames);
                if (response == null)
                {
                    serverCallBack.CallBackFail(null);
                    return;
                }
                string ret = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(ret);
                if (state == "0")
                {
                    serverCallBack.CallBackCorrect(ret, parames);
                }
                else serverCallBack.CallBackInCorrect(state);
            });
            thread.Start();
        }

        //获取版本实体
        internal VersionAPIModel GetVersionModel()
        {
            // Returns null if CheckVersionUpdate has never been called on this instance, and an
            // empty model while that request has not yet succeeded.
            return versionModel;
        }

        //获取用户实体
        internal UserInfoAPIModel GetUserInfoModel()
        {
            // Returns null before the first LoadUserRecord call, and an empty model while that
            // request has not yet succeeded.
            return userInfoModel;
        }

    }
}
