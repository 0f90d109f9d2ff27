/*
 * Turns JSON responses from the server into model objects and reads their status code. Every
 * parser expects a top-level object with a "data" member. It picks one token under that member by
 * a fixed or caller-given key, and deserializes the token's JSON text with Json.NET. List parsers
 * return null rather than an empty list when the chosen array has no elements, and single-object
 * parsers return null (or default) when no token is found. GetState reads "errcode" and is checked
 * first: DesensitizationManager only parses the payload when it returns "0".
 */
using BasicModule.Investigation.Model;
using Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using BasicModule.Patient.Model;
using BasicModule.Account.Model;
using BasicModule.Desensitization.Model;

namespace BasicModule
{
    /// <summary>
    /// Holds no state: every member is static and works only on the string it is given.
    /// </summary>
    public class DataManager
    {

        /// <summary>
        /// 获取脱敏列表
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static List<DesensitizationAPIModel> JsonToDesensitizationModel(string json)
        {

            // JObject.Parse throws if the text is not a JSON object. The indexer chain below needs
            // both data and data.record to be present, because a missing member gives null and the
            // next index or Children() call then throws.
            JObject o = JObject.Parse(json);
            // For an array, Children() yields its elements in order, and ToList() fixes them so
            // Count and indexing can be used.
            IList<JToken> desensitizationArray = o["data"]["record"].Children().ToList();
            // An empty record array gives null, not an empty list, so callers must test for null
            // before iterating.
            if (desensitizationArray.Count > 0)
            {
                List<DesensitizationAPIModel> desensitizationList = new List<DesensitizationAPIModel>();
                for (int i = 0; i < desensitizationArray.Count; i++)
                {
                    // Each element is turned back into JSON text and deserialized on its own.
                    // Json.NET matches its keys to the model's property names, e.g. "inject_date"
                    // fills inject_date.
                    DesensitizationAPIModel DesensitizationAPIModel = JsonConvert.DeserializeObject<DesensitizationAPIModel>(desensitizationArray[i].ToString());
                    desensitizationList.Add(DesensitizationAPIModel);
                }
                return desensitizationList;
            }
            return null;
        }


        /// <summary>
        /// 获取本周注射记录
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static List<DesensitizationInjectAPIModel> JsonToWeekInjectedAPIModelList(string json)
        {

            // Same steps as the desensitization parser, for inject records under data.record.
            // DesensitizationManager reuses it for the weekly, weekly-total and time-range lists.
            JObject o = JObject.Parse(json);
            IList<JToken> itemArray = o["data"]["record"].Children().ToList();
            if (itemArray.Count > 0)
            {
                List<DesensitizationInjectAPIModel> itemList = new List<DesensitizationInjectAPIModel>();
                for (int i = 0; i < itemArray.Count; i++)
                {
                    DesensitizationInjectAPIModel model = JsonConvert.DeserializeObject<DesensitizationInjectAPIModel>(itemArray[i].ToString());
                    itemList.Add(model);
                }
                return itemList;
            }
            return null;
        }

        /// <summary>
        /// 获取服务端的版本信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static VersionAPIModel JsonToVersionAPIModel(string json)
        {

            JObject o = JObject.Parse(json);
            // Value<JToken>() returns the token under data.version itself. When it is present, its
            // text is deserialized into a VersionAPIModel.
            JToken itemArray = o["data"]["version"].Value<JToken>();
            if (itemArray != null)
            {
                return JsonConvert.DeserializeObject<VersionAPIModel>(itemArray.ToString());
            }
            return null;
        }

       

        /// <summary>
        /// Reads the single object under data.record, not an array, into a UserInfoAPIModel, and
        /// returns null when no token comes back.
        /// </summary>
        internal static UserInfoAPIModel JsonToUserInfoAPIModel(string json)
        {
            JObject o = JObject.Parse(json);
            JToken itemArray = o["data"]["record"].Value<JToken>();
            if (itemArray != null)
            {
                return JsonConvert.DeserializeObject<UserInfoAPIModel>(itemArray.ToString());
            }
            return null;
        }



        /// <summary>
        /// 获取返回的病历信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static PatientAPIModel JsonToPatientAPIModel(string json, string key = "patient")
        {

            // key defaults to "patient", so a response with data.patient needs no argument. A
            // response that wraps the record under another name passes that key, e.g. "record"
            // reads data.record.
            JObject o = JObject.Parse(json);
            JToken itemArray = o["data"][key].Value<JToken>();
            if (itemArray != null)
            {
                return JsonConvert.DeserializeObject<PatientAPIModel>(itemArray.ToString());
            }
            return null;
        }

        /// <summary>
        /// Generic form of the single-object parsers: T is any type Json.NET can deserialize. The
        /// result is default(T) when no token comes back, which is null for classes and the zero
        /// value for structs.
        /// </summary>
        internal static T JsonToModel<T>(string json, string key = "patient")
        {

            JObject o = JObject.Parse(json);
            JToken itemArray = o["data"][key].Value<JToken>();
            if (itemArray != null)
            {
               T t =  JsonConvert.DeserializeObject<T>(itemArray.ToString());
                return t;
            }
            return default(T);
        }
        /// <summary>
        /// Generic list parser for data.&lt;key&gt;, with "patients" as the default key. Like the
        /// typed list parsers, it yields null for an empty array.
        /// </summary>
        internal static List<T> JsonToModelList<T>(string json, string key = "patients")
        {
            JObject o = JObject.Parse(json);
            IList<JToken> patientsArray = o["data"][key].Children().ToList();
            if (patientsArray.Count > 0)
            {
                List<T> patientList = new List<T>();
                for (int i = 0; i < patientsArray.Count; i++)
                {
                    T itemModel = JsonConvert.DeserializeObject<T>(patientsArray[i].ToString());
                    patientList.Add(itemModel);
                }
                return patientList;
            }
            return null;
        }

        /// <summary>
        /// 获取返回的病历列表信息
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static List<PatientAPIModel> JsonToPatientAPIModelList(string json, string key = "patients")
        {

            // Typed twin of JsonToModelList<PatientAPIModel>: the same steps, and the same null on
            // an empty array.
            JObject o = JObject.Parse(json);
            IList<JToken> patientsArray = o["data"][key].Children().ToList();
            if (patientsArray.Count > 0)
            {
                List<PatientAPIModel> patientList = new List<PatientAPIModel>();
                for (int i = 0; i < patientsArray.Count; i++)
                {
                    PatientAPIModel patientModel = JsonConvert.DeserializeObject<PatientAPIModel>(patientsArray[i].ToString());
                    patientList.Add(patientModel);
                }
                return patientList;
            }
            return null;
        }

        /// <summary>
        /// 获取波峰波谷记录
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static FvcPfmRecordAPIModel JsonToPfmRecordAPIModel(string json)
        {

            // Reads data.record as one FvcPfmRecordAPIModel, whereas JsonToPfmRecordAPIModelList
            // below reads the same path as an array.
            JObject o = JObject.Parse(json);
            JToken itemArray = o["data"]["record"].Value<JToken>();
            if (itemArray != null)
            {
                return JsonConvert.DeserializeObject<FvcPfmRecordAPIModel>(itemArray.ToString());
            }
            return null;
        }

        /// <summary>
        /// 获取波峰波谷集合
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static List<FvcPfmRecordAPIModel> JsonToPfmRecordAPIModelList(string json)
        {

            JObject o = JObject.Parse(json);
            IList<JToken> itemArray = o["data"]["record"].Children().ToList();
            if (itemArray.Count > 0)
            {
                List<FvcPfmRecordAPIModel> itemList = new List<FvcPfmRecordAPIModel>();
                for (int i = 0; i < itemArray.Count; i++)
                {
                    FvcPfmRecordAPIModel model = JsonConvert.DeserializeObject<FvcPfmRecordAPIModel>(itemArray[i].ToString());
                    itemList.Add(model);
                }
                return itemList;
            }
            return null;
        }

        /// <summary>
        /// 获取Inspection列表数据
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [System.Obsolete]
        internal static List<InspectionSheetAPIModel> JsonToInvestigationRecordAPIModelList(string json)
        {

            // Besides the flat fields, each record carries a pfmRecordList array and a
            // predictedPfm object, which are read by hand from the same token.
            JObject o = JObject.Parse(json);
            IList<JToken> investigationRecordArray = o["data"]["record"].Children().ToList();
            if (investigationRecordArray.Count > 0)
            {
                List<InspectionSheetAPIModel> investigationList = new List<InspectionSheetAPIModel>();
                for (int i = 0; i < investigationRecordArray.Count; i++)
                {
                    // The whole record is deserialized first; PredictedPfmRecord is assigned
                    // afterwards from the predictedPfm member.
                    InspectionSheetAPIModel uploadRecordAPIModel = JsonConvert.DeserializeObject<InspectionSheetAPIModel>(investigationRecordArray[i].ToString());
                    // 波峰波谷数据
                    IList<JToken> pfmRecordArray = investigationRecordArray[i]["pfmRecordList"].Children().ToList();
                    List<FvcPfmRecordAPIModel> pfmList = new List<FvcPfmRecordAPIModel>();
                    if (pfmRecordArray.Count > 0)
                    {
                        for (int j = 0; j < pfmRecordArray.Count; j++)
                        {
                            FvcPfmRecordAPIModel itemModel = JsonConvert.DeserializeObject<FvcPfmRecordAPIModel>(pfmRecordArray[j].ToString());
                            pfmList.Add(itemModel);
                        }
                    }

                    // 预测模型数据
                    JToken predictArray = investigationRecordArray[i]["predictedPfm"].Value<JToken>();
                    // When predictedPfm yields a token, its object becomes PredictedPfmRecord.
                    // Otherwise the property keeps whatever the first pass set.
                    if (predictArray != null)
                    {
                        uploadRecordAPIModel.PredictedPfmRecord =
          JsonConvert.DeserializeObject<PredictedPfmAPIModel>(predictArray.ToString());
                    }

                    investigationList.Add(uploadRecordAPIModel);
                }
                return investigationList;
            }
            return null;
        }




        /// <summary>
        /// 获取返回状态码
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        internal static string GetState(string json)
        {
            // Null or empty input returns "" instead of throwing. Callers that compare against "0"
            // treat that as an incorrect state.
            if (string.IsNullOrEmpty(json))
            {
                return "";
            }
            // The untyped DeserializeObject returns a JObject for a JSON object, and the cast
            // throws for an array or scalar at the top level. ToString on errcode gives "0"
            // whether the server sent the number 0 or the string "0".
            JObject jsonObj = (JObject)JsonConvert.DeserializeObject(json);
            return jsonObj["errcode"].ToString();
        }
    }
}
