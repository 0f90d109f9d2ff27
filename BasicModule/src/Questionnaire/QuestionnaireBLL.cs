/*
 * Stores patient questionnaire records through the repository from RepositoryContainer and reports
 * each result through an IServerCallback. Each operation does its work in a newly started Task and
 * returns at once, so results arrive on a background thread through the callback.
 * LoadQuestionnaireList fills the QuestionnaireList, TotalCount and TotalPage fields, which the
 * three getters return after CallBackCorrect has fired. A missing required key yields
 * ERRCODE_PARAMETERS_ERROR, and a repository failure yields ERRCODE_SYS_ERROR.
 */
using BasicModule.Questionnaire.Model;
using DataSync.Repository;
using Model;
using Model.IRepository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace BasicModule.Questionnaire
{
    public class QuestionnaireBLL
    {
        int pageSize = 20;

        internal int TotalCount;
        internal int TotalPage;
        internal List<QuestionnaireAPIModel> QuestionnaireList;

        internal void AddQestionnaire(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {

            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                // Only the presence of the keys is checked; a patientId or type that is not an
                // integer makes int.Parse throw inside the task, and then no callback is made.
                if (!parames.Keys.Contains("content") || !parames.Keys.Contains("patientId") || !parames.Keys.Contains("score") || !parames.Keys.Contains("type"))
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString());
                    return;
                }

                QuestionnairePatient record = new QuestionnairePatient();
                record.Content = parames["content"].ToString();
                record.PatientId = int.Parse(parames["patientId"].ToString());
                record.Score = parames["score"].ToString();
                // The time is taken from the current clock as a timestamp, not from the
                // parameters.
                record.Time = Tool.ToolManager.ConvertToTimeStamp(DateTime.Now);
                record.Type = int.Parse(parames["type"].ToString());

                IQuestionairePatientRepository questionnaireRepository = RepositoryContainer.GetRepository<IQuestionairePatientRepository>();
                // A positive count from the repository counts as success.
                if (questionnaireRepository.AddQuestionnairePatient(record) > 0)
                {
                    // The response object here is ERRCODE_OK itself, while LoadQuestionnaireList
                    // passes its string form.
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString());
                }
            });
            task.Start();
        }

        internal void LoadQuestionnaireList(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            // The list is replaced before the task starts, so a getter called during loading sees
            // an empty list rather than the previous page.
            QuestionnaireList = new List<QuestionnaireAPIModel>();

            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {
                if (!parames.Keys.Contains("pageNum") || !parames.Keys.Contains("patientId") || !parames.Keys.Contains("pageSize"))
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString());
                    return;
                }

                // pageNum arrives 1-based and becomes 0-based for the offset; these parses run
                // outside the try, so non-numeric values end the task with no callback.
                int pageNum = int.Parse(parames["pageNum"].ToString()) - 1;
                int patientId = int.Parse(parames["patientId"].ToString());
                int pageSize = int.Parse(parames["pageSize"].ToString());
                IQuestionairePatientRepository questionnaireRepository = RepositoryContainer.GetRepository<IQuestionairePatientRepository>();
                try
                {
                    // Example: pageNum 3 and pageSize 20 give offset (3-1)*20 = 40, so the query
                    // ends "limit 40 , 20" and reads the 41st to 60th newest rows; only rows with
                    // a null questionnaire_id and sys_state 0 are selected.
                    string sql = @"select * from " + questionnaireRepository.GetTableName() + " where patient_id = " + patientId
                  + " and questionnaire_id is null and sys_state = 0 order by time desc limit " + (pageNum * pageSize) + " , " + pageSize;

                    List<QuestionnairePatient> list = questionnaireRepository.GetByOriginalSql(sql);
                    if (list != null)
                    {
                        foreach (QuestionnairePatient record in list)
                        {
                            QuestionnaireAPIModel dataItem = QuestionnaireRecordToQuestionnaireAPIModel(record);
                            dataItem.Timestamp = record.Time.ToString();
                            this.QuestionnaireList.Add(dataItem);

                        }
                    }

                    TotalCount = (int)questionnaireRepository.CountByPatientId(patientId);
                    // Integer ceiling division: 41 records at pageSize 20 give (41-1)/20+1 = 3,
                    // and 0 records give 0+1 = 1 because -1/20 truncates to 0; a pageSize of 0
                    // throws here and is reported as ERRCODE_SYS_ERROR.
                    TotalPage = (TotalCount - 1) / pageSize + 1;

                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK.ToString(), null);

                }
                catch (Exception)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString());
                }
            });
            task.Start();
        }

        internal void DeleteQuestionnaire(Dictionary<string, object> parames, IServerCallback serverCallBack)
        {
            System.Threading.Tasks.Task task = new System.Threading.Tasks.Task(() =>
            {

                IQuestionairePatientRepository questionnaireRepository = RepositoryContainer.GetRepository<IQuestionairePatientRepository>();

                int id = 0;
                // The id must be present and parse as an integer, though the lookup below receives
                // the original string.
                if (!parames.Keys.Contains("id") || !int.TryParse(parames["id"].ToString(), out id))
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_PARAMETERS_ERROR.ToString());
                    return;
                }
                string ids = parames["id"].ToString();
                QuestionnairePatient questionnairePatient = questionnaireRepository.GetQuestionnairePatientById(ids);
                // An id with no matching record is reported as ERRCODE_SYS_ERROR, not as a
                // parameter error.
                if (questionnairePatient == null)
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString());
                    return;
                }

                if (questionnaireRepository.DeleteQuestionnairePatient(questionnairePatient) > 0)
                {
                    serverCallBack.CallBackCorrect(StateUtils.ERRCODE_OK, null);
                }
                else
                {
                    serverCallBack.CallBackInCorrect(StateUtils.ERRCODE_SYS_ERROR.ToString());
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



        /// <summary>
        /// Timestamp is left unset here; LoadQuestionnaireList fills it from the record's Time.
        /// </summary>
        private QuestionnaireAPIModel QuestionnaireRecordToQuestionnaireAPIModel(QuestionnairePatient model)
        {
            return new QuestionnaireAPIModel
            {
                Content = model.Content,
                Id = model.Id.ToString(),
                PatientId = model.PatientId.ToString(),
                Score = model.Score,
                Type = model.Type,
            };
        }

        /// <summary>
        /// Maps an API model back to a record; Id and PatientId are set only when they parse as
        /// integers, otherwise the record keeps its defaults.
        /// </summary>
        private global::Model.QuestionnairePatient QuestionnairePatientTransformation(QuestionnaireAPIModel apiModel)
        {
            var record = new global::Model.QuestionnairePatient();
            int id;
            if (int.TryParse(apiModel.Id, out id))
            {
                record.Id = int.Parse(apiModel.Id);
            }
            record.Content = apiModel.Content;
            if (int.TryParse(apiModel.Id, out id))
            {
                record.Id = int.Parse(apiModel.Id);
            }
            if (int.TryParse(apiModel.PatientId, out id))
            {
                record.PatientId = int.Parse(apiModel.PatientId);
            }
            record.Score = apiModel.Score;
            record.Type = apiModel.Type;

            return record;
        }
    }
}
