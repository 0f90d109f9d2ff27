/*
 * Calls the desensitization endpoints on the server and caches what they return for later reads.
 * Each network method starts a background Task that posts the caller's parameters and checks
 * errcode through DataManager.GetState. It stores any parsed result in a field, then reports
 * through IServerCallback: CallBackFail when there is no response, CallBackCorrect for state "0",
 * and CallBackInCorrect with the state otherwise. The getters return those fields as last written,
 * so they are meant to be read after the matching callback. A second group of methods edits the
 * cached lists locally without contacting the server.
 */
using BasicModule.Desensitization.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Tool;

namespace BasicModule
{
    public class DesensitizationManager
    {
        //本周脱敏注射记录
        private List<DesensitizationInjectAPIModel> weekInjectedList;

        // 本周总注射记录数量
        private int weekInjectedTotalCount = 0;


        // 整个脱敏记录表中的注射记录
        private List<DesensitizationInjectAPIModel> weekTotalInjectList;

        // 整个脱敏记录表的总记录数量
        private int weekTotalInjectTotalCount = 0;

        // 自定义时间范围获取到的脱敏数值列表
        private List<DesensitizationInjectAPIModel> custormTimeInjectList;


        // 获取整个脱敏记录表
        private List<DesensitizationAPIModel> desensitizationList;

        // 当处于周注射期间缓存在本地的呼吸数据，用来上传到服务器端
        private List<PfmDataAPIModel> pfmList;

        /// <summary>
        /// Id the server returned from the last successful addDesensitizationRecord call; null
        /// until one succeeds.
        /// </summary>
        private string newDeseRecordId;
        internal void LoadDesensitizationRecord(Dictionary<string, object> parames,IServerCallback serverCallback)
        {
            // new Task plus Start runs the body on the thread pool. The method returns at once,
            // and the callback fires on a worker thread, not the caller's.
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/getDesensitizationRecord";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                // A null response goes to CallBackFail and ends the task; the cached list keeps
                // its previous value.
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {
                    // The cache is written before CallBackCorrect runs, so a handler can read it
                    // with GetDesensizationList. An empty record array stores null.
                    desensitizationList = DataManager.JsonToDesensitizationModel(json);
                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    // Any other state, including "" from an empty body, goes to CallBackInCorrect
                    // and leaves the cache as it was.
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }

        internal void LoadWeekInjectedList(Dictionary<string, object> parames,IServerCallback serverCallback)
        {
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/getWeekInjectedList";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {

                    // A separate parse is needed for data.total_count, which DataManager's list
                    // parser does not read.
                    JObject jsonObj = JObject.Parse(json);
               
                    weekInjectedList = DataManager.JsonToWeekInjectedAPIModelList(json);
                    // total_count is taken from the server apart from the number of items parsed.
                    // If it is missing or not an integer, the line throws inside the task and no
                    // callback is made.
                    weekInjectedTotalCount = int.Parse(jsonObj["data"]["total_count"].ToString());
                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }

        internal void LoadWeekTotalInjectList(Dictionary<string, object> parames, IServerCallback serverCallback)
        {
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/getWeekTotalInjectList";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {

                    JObject jsonObj = JObject.Parse(json);

                    // Uses the same inject-record parser as the weekly list but fills the separate
                    // weekTotal fields, so the two caches don't overwrite each other.
                    weekTotalInjectList = DataManager.JsonToWeekInjectedAPIModelList(json);
                    weekTotalInjectTotalCount = int.Parse(jsonObj["data"]["total_count"].ToString());
                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }


        internal void AddDesensitizationRecord(Dictionary<string, object> parames,IServerCallback serverCallback)
        {
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/addDesensitizationRecord";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {
                    JObject jsonObj = JObject.Parse(json);
                    // data.id of the new record is kept for GetAddDeseRecordId. It is set before
                    // CallBackCorrect, so the handler can read it.
                    newDeseRecordId = jsonObj["data"]["id"].ToString();

                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }

        internal void DeleteDesensitizationRecord(Dictionary<string, object> parames, IServerCallback serverCallback)
        {
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/deleteDesensitizationRecord";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {
                    // Delete touches no cache here; the local desensitizationList still holds the
                    // record until it is reloaded.
                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }

        internal void EditDesensitizationRecord(Dictionary<string, object> parames,IServerCallback serverCallback)
        {
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/editDesensitizationRecord";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {
                    // As with delete, the cached lists are not updated here.
                    // AddDesensitizationRecord(model) can replace the local copy by Id.
                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }

        internal void LoadDesensitizationRecordByTime(Dictionary<string, object> parames, IServerCallback serverCallback)
        {
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/getDesensitizationRecordByTime";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {
                    // Time-range results use the inject-record parser and go to their own field,
                    // which is read back with GetDesensitizationRecordListByTime.
                    custormTimeInjectList = DataManager.JsonToWeekInjectedAPIModelList(json);
                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }


        internal void AddPfmData(Dictionary<string, object> parames, IServerCallback serverCallback)
        {
            Task task = new Task(() =>
            {
                string url = "Hosp/Pfmmed/addPfmData";
                HttpWebResponse response = HttpHelper.CreatePostHttpResponse(url, parames, 0, "", true);
                if (response == null)
                {
                    serverCallback.CallBackFail(null);
                    return;
                }

                string json = HttpHelper.GetResponseString(response);
                string state = DataManager.GetState(json);
                if (state == "0")
                {
                    // Only reports the server's answer. The locally cached pfmList is not cleared
                    // here; emptying it takes a separate ClearPfmDataList call.
                    serverCallback.CallBackCorrect(json, parames);
                }
                else
                {
                    serverCallback.CallBackInCorrect(state, "", null);
                }
            });
            task.Start();
        }

        internal List<DesensitizationInjectAPIModel> GetWeekInjectedList()
        {
            // Returns the live cached list, not a copy, so changes by the caller affect the cache.
            // It is null if no load has succeeded or the last one had no records.
            return weekInjectedList;
        }

        internal int GetWeekInjectedTotalCount()
        {
            return weekInjectedTotalCount;
        }


        internal List<DesensitizationInjectAPIModel> GetWeekTotalInjectList()
        {
            return weekTotalInjectList;
        }

        internal List<DesensitizationInjectAPIModel> GetDesensitizationRecordListByTime()
        {
            return custormTimeInjectList;
        }

        internal int GetWeekTotalInjectTotalCount()
        {
            return weekTotalInjectTotalCount;
        }

        internal List<DesensitizationAPIModel> GetDesensizationList()
        {
            return desensitizationList;
        }

        /// <summary>
        /// 插入数据到目前的脱敏记录表中
        /// </summary>
        /// <param name="model"></param>
        internal void AddDesensitizationRecord(DesensitizationAPIModel model)
        {
            // The list is created lazily, so a record can be added before any server load.
            if(desensitizationList == null)
            {
                desensitizationList = new List<DesensitizationAPIModel>();
            }
            // 查找是否存在相同的
            var list = desensitizationList.Where(record => record.Id == model.Id);
            // Upsert by Id: a new Id is appended, while an existing one is removed and the new
            // model appended, so it moves to the end. For example, [A(1), B(2)] plus a new record
            // with id 1 becomes [B, A']. If Ids repeat, only the first match is removed.
            if(list == null || list.ToList().Count == 0)
            {
                desensitizationList.Add(model);
            }else
            {
                DesensitizationAPIModel hasModel = list.ToList()[0];
                desensitizationList.Remove(hasModel);
                desensitizationList.Add(model);

            }
            
        }

        /// <summary>
        /// 添加采集到的肺功能数据
        /// </summary>
        /// <param name="model"></param>
        internal void AddPfmData(PfmDataAPIModel model)
        {
            if (pfmList == null)
            {
                pfmList = new List<PfmDataAPIModel>();
            }

            // Records are appended in arrival order with no duplicate check.
            pfmList.Add(model);
        }

        /// <summary>
        /// 清除pfmList
        /// </summary>
        internal void ClearPfmDataList()
        {
            // After this call the list is always a non-null empty list, so GetPfmDataList()
            // returns an empty list rather than null.
            if (pfmList == null)
            {
                pfmList = new List<PfmDataAPIModel>();
            }
            else
            {
                pfmList.Clear();
            }

            
        }

        /// <summary>
        /// 获取缓存到本地的肺功能数据
        /// </summary>
        /// <returns></returns>
        internal List<PfmDataAPIModel> GetPfmDataList()
        {
            // Returns the live list itself; it is null until AddPfmData or ClearPfmDataList has
            // run.
            return pfmList;
        }

        internal List<PfmDataAPIModel> GetPfmDataList(int uid)
        {
            if(pfmList != null)
            {
                // Filters by patient_id parsed as an int, e.g. uid 7 keeps entries whose
                // patient_id is "7"; a non-numeric patient_id throws during ToList. The result is
                // a new list, unlike the overload above, and the method returns null when nothing
                // is cached.
                var list = pfmList.Where(pfm => int.Parse(pfm.patient_id) == uid );
                return list.ToList();
            }
            return pfmList;
           
        }

        internal string GetAddDeseRecordId()
        {
            return newDeseRecordId;
        }

        internal int GetWeeks(int uid)
        {
            // With no cached records, the count starts at week 1.
            if(desensitizationList == null || desensitizationList.Count == 0)
            {
                return 1;
            }

            // Counts from the first record in the cached list, in whatever order it was loaded or
            // left by the upsert above. The result is that record's Week_Num plus what
            // ToolManager.GetWeeks reports from its inject_date to now, e.g. Week_Num "3" and
            // GetWeeks 2 give 5. A non-numeric Week_Num makes int.Parse throw.
            DesensitizationAPIModel model = desensitizationList[0];
            DateTime dt = ToolManager.ConvertToDateTime(model.inject_date);
            DateTime dtNow = DateTime.Now;
            int weeks = ToolManager.GetWeeks(dt,dtNow);
        
            return weeks + int.Parse(model.Week_Num);
        }
    }
}
