/*
 * Declares the data-access contract for QuestionnairePatient, bound by the Repository attribute,
 * with writes, paged and unpaged by-patient lists, and a typed read over SQL text written by the
 * caller.
 */
using DataSync.Attribute;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(QuestionnairePatient))]
    public interface IQuestionairePatientRepository
    {
        int AddQuestionnairePatient(QuestionnairePatient model);
        int DeleteQuestionnairePatient(QuestionnairePatient model);
        /// <summary>
        /// patientId is an int here and in the paged list, but a string in
        /// GetQuestionnairePatientsByPatientId.
        /// </summary>
        long CountByPatientId(int patientId);
        QuestionnairePatient GetQuestionnairePatientById(string id);
        List<object> GetQuestionnairePatientsByPatientIdOrderByTimeDescLimitOffset(int patientId, int rowCnt, int offset);
        List<object> GetQuestionnairePatientsByPatientId(string patientId);
        List<QuestionnairePatient> GetByOriginalSql(string sql);
        string GetTableName();
    }
}
