/*
 * Server-backed questionnaire operations: each method posts its parameters to a /question/
 * endpoint through HttpHelper in a new background Task and reports the outcome through
 * IServerCallback. A null response leads to CallBackFail; otherwise DataManager.GetState reads the
 * state, "0" leads to CallBackCorrect with the raw JSON and the parameters, and any other state is
 * passed to CallBackInCorrect. QuestionnaireList, TotalCount and TotalPage hold a cached page:
 * loading replaces it, while adding or deleting adjusts it locally instead of reloading. The
 * getters return these fields as they stand after the last callback.
 */
using BasicModule.Questionnaire.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BasicModule.Questionnaire
{
    public class QuestionnaireManager
    {


        /// <summary>
        /// Cap on the cached list; it starts at 20 and is overwritten by pageSize from a successful
        /// LoadQuestionnaireList.
        /// </summary>
        int pageSize = 20;

        internal int TotalCount;
        internal int TotalPage;
        internal List<QuestionnaireAPIModel> QuestionnaireList;

        internal void AddQestionnaire(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {

            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {


                string action = "/question/addQuestionnaire";

                System.Net.HttpWebResponse response = HttpHelper.CreatePostHttpResponse(action, parames, 0, "", true);

                if (response == null)
                {
                    serverCallBack.CallBackFail();
                    return;
                }

                string jsonString = HttpHelper.GetResponseString(response);

                string error = DataManager.GetState(jsonString);

                if (error == "0")
                {
                    JObject joResult = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(jsonString);

                    QuestionnaireAPIModel item = new QuestionnaireAPIModel();
                    // The new id comes from data.id in the reply and the other fields from the
                    // request, so the request must hold type, patientId, content and score or the
                    // indexer throws inside the task.
                    item.Id = joResult["data"]["id"].ToString();
                    item.Type = int.Parse(parames["type"].ToString());
                    item.PatientId = parames["patientId"].ToString();
                    item.Content = parames["content"].ToString();
                    item.Score = parames["score"].ToString();
                    item.Timestamp = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now).ToString();
                    if (this.QuestionnaireList == null)
                    {
                        this.QuestionnaireList = new List<QuestionnaireAPIModel>();
                    }
                    // The new item goes first and the last is dropped when the list exceeds
                    // pageSize: with pageSize 20 and 20 cached items, adding makes 21 and the 21st
                    // is removed.
                    this.QuestionnaireList.Insert(0, item);
                    if (this.QuestionnaireList.Count > pageSize)
                    {
                        this.QuestionnaireList.RemoveAt(this.QuestionnaireList.Count - 1);
                    }
                    // TotalCount grows by one, while TotalPage is left unchanged.
                    TotalCount++;

                    serverCallBack.CallBackCorrect(jsonString, parames);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(error);

                }
            });
            task.Start();
        }

        internal void LoadQuestionnaireList(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // Cleared before the request, so a failed or rejected load leaves an empty list rather
            // than the previous page.
            QuestionnaireList = new List<QuestionnaireAPIModel>();

            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                string action = "/question/getQuestionnaireList";

                System.Net.HttpWebResponse response = HttpHelper.CreatePostHttpResponse(action, parames, 0, "", true);

                if (response == null)
                {
                    serverCallBack.CallBackFail();
                    return;
                }

                string jsonString = HttpHelper.GetResponseString(response);

                string error = DataManager.GetState(jsonString);

                if (error == "0")
                {
                    // pageSize is taken from the request only after the server accepts it, so
                    // later adds trim to the page size last loaded.
                    if (parames.Keys.Contains("pageSize"))
                    {
                        pageSize = int.Parse(parames["pageSize"].ToString());
                    }


                    JObject joResult = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(jsonString);

                    // Totals come from data.totalCount and data.totalPage in the reply, and the
                    // items from its list field through DataManager.JsonToModelList.
                    TotalCount = int.Parse(joResult["data"]["totalCount"].ToString());
                    TotalPage = int.Parse(joResult["data"]["totalPage"].ToString());

                    QuestionnaireList = DataManager.JsonToModelList<QuestionnaireAPIModel>(jsonString, "list");

                    serverCallBack.CallBackCorrect(jsonString, parames);

                }
                else
                {
                    serverCallBack.CallBackInCorrect(error);

                }
            });
            task.Start();
        }

        internal void LoadQuestionnaireById(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                string action = "/question/getQuestionnaireById";

                System.Net.HttpWebResponse response = HttpHelper.CreatePostHttpResponse(action, parames, 0, "", true);


                if (response == null)
                {
                    serverCallBack.CallBackFail();
                    return;
                }

                string jsonString = HttpHelper.GetResponseString(response);

                string error = DataManager.GetState(jsonString);

                if (error == "0")
                {

                    // The server JSON is returned unchanged, and nothing is cached for a single
                    // questionnaire.
                    serverCallBack.CallBackCorrect(jsonString, parames);

                }
                else
                {
                    serverCallBack.CallBackInCorrect(error);

                }
            });
            task.Start();
        }

        internal void DeleteQuestionnaire(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                string action = "/question/deleteQuestionnaire";

                System.Net.HttpWebResponse response = HttpHelper.CreatePostHttpResponse(action, parames, 0, "", true);

                if (response == null)
                {
                    serverCallBack.CallBackFail();
                    return;
                }

                string jsonString = HttpHelper.GetResponseString(response);

                string error = DataManager.GetState(jsonString);
                if (error == "0")
                {

                    // The request must carry id; ids are compared as strings with the cached
                    // items, only the first match is removed, and an id not in the cached page
                    // leaves the list and TotalCount unchanged.
                    string id = parames["id"].ToString();
                    if (this.QuestionnaireList != null && this.QuestionnaireList.Count > 0)
                    {
                        for (int i = 0; i < this.QuestionnaireList.Count; i++)
                        {
                            QuestionnaireAPIModel item = this.QuestionnaireList[i];
                            if (item.Id == id)
                            {
                                this.QuestionnaireList.Remove(item);
                                TotalCount--;
                                break;
                            }
                        }
                    }
                    serverCallBack.CallBackCorrect(jsonString, parames);

                }
                else
                {
                    serverCallBack.CallBackInCorrect(error);

                }
            });
            task.Start();
        }

        internal int GetQuestionnaireListTotalCount()
        {
            return TotalCount;
        }

        internal int GetQuestionnaireListTotalPage()
        {
            return TotalPage;
        }

        internal List<QuestionnaireAPIModel> GetQuestionnaireList()
        {
            return QuestionnaireList;
        }
    }
}
