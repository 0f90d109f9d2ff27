/*
 * Declares the query contract for PatientRecord, bound by the Repository attribute. Each read
 * spells out its filters and sort order in its name, and its parameters appear in the order the
 * name lists them, with rowCnt and offset last on paged lists. Every paged list has a count
 * sibling with the same filters minus paging, so a caller can show a page and its total. Counts
 * return long, lists return object elements, and single lookups return a typed PatientRecord.
 */
using DataSync.Attribute;
using DataSync.DataSource;
using System.Collections.Generic;

namespace Model.IRepository
{
    [Repository(typeof(PatientRecord))]
    public interface IPatientRecordRepository
    {
        /// <summary>
        /// flag adds a fourth filter to the number, sex and birth triple that the next count uses
        /// alone.
        /// </summary>
        long CountByNumberAndSexAndBirthAndDeviceDataFlag(string number, int sex, long birth, int flag);

        long CountByNumberAndSexAndBirth(string number, int sex, long birth);

        /// <summary>
        /// birth is a long here, while the LocalCreateTime bounds further down are strings.
        /// </summary>
        long CountByNameAndSexAndBirth(string name, int sex, long birth);

        long CountByIdCard(string idcard);

        long CountByNameAndIdCard(string name, string idcard);

        int AddPatientRecord(PatientRecord model);

        int UpdatePatientRecord(PatientRecord model);

        int DeletePatientRecord(PatientRecord model);

        long CountByName(string name);

        long CountByNumber(string number);

        /// <summary>
        /// sex is a string in this count and in GetPatientRecordByNameAndSexAndBirthBetween, though
        /// the other sex filters take an int; startTime and endTime are long here.
        /// </summary>
        long CountByNameAndSexAndBirthBetween(string name, string sex, long startTime, long endTime);

        long CountByNameAndNumber(string name, string number);

        /// <summary>
        /// constStr lines up with NotIdCardStartingWith in the name and sits between idcard and
        /// number. All four parameters are strings, so swapped arguments still compile.
        /// </summary>
        long CountByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLike(string name, string idcard, string constStr, string number);

        /// <summary>
        /// Uses the same four text filters as the count above, narrowed by LocalCreateTime bounds
        /// passed as strings. It is the count sibling of the four time-bounded lists that sort by
        /// LocalCreateTime or NamePy.
        /// </summary>
        long CountByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLikeAndLocalCreateTimeBetween(string name, string idcard, string constStr, string number, string startTime, string endTime);

        /// <summary>
        /// The PatientConfirmFlagNot family takes the flag first, as an int. The count for each
        /// filter shape pairs with four list variants, sorted by LocalCreateTime or NamePy,
        /// ascending or descending.
        /// </summary>
        long CountByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetween(int patientConfirmFlag, string name, string startTime, string endTime);

        long CountByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetween(int patientConfirmFlag, string number, string startTime, string endTime);

        /// <summary>
        /// The id card prefix filter is the last parameter here, named constStr.
        /// </summary>
        long CountByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWith(int patientConfirmFlag, string idcard, string startTime, string endTime, string constStr);

        long CountByPatientConfirmFlagNotAndLocalCreateTimeBetween(int patientConfirmFlag, string startTime, string endTime);

        List<object> GetPatientRecordsByIdCard(string idcard);

        /// <summary>
        /// This single-filter list pairs with CountByNumber and sorts by LocalCreateTime
        /// descending.
        /// </summary>
        List<object> GetPatientRecordsByNumberOrderByLocalCreateTimeDescLimitOffset(string number, int rowCnt, int offset);

        /// <summary>
        /// This four-filter list has no time bounds and only a descending LocalCreateTime order,
        /// unlike the four time-bounded variants below that also sort by NamePy.
        /// </summary>
        List<object> GetPatientRecordsByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLikeOrderByLocalCreateTimeDescLimitOffset(string name, string idcard, string constStr, string number, int rowCnt, int offset);

        List<object> GetPatientRecordsByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeDescLimitOffset(string name, string idcard, string constStr, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeAscLimitOffset(string name, string idcard, string constStr, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLikeAndLocalCreateTimeBetweenOrderByNamePyDescLimitOffset(string name, string idcard, string constStr, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByNameLikeOrIdCardLikeAndNotIdCardStartingWithOrNumberLikeAndLocalCreateTimeBetweenOrderByNamePyAscLimitOffset(string name, string idcard, string constStr, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeDescLimitOffset(int patientConfirmFlag, string name, string startTime, string endTime, int rowCnt, int offset);

        /// <summary>
        /// notStart takes the role constStr has in the matching count, placed after endTime and
        /// before rowCnt.
        /// </summary>
        List<object> GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByLocalCreateTimeDescLimitOffset(int patientConfirmFlag, string idcard, string startTime, string endTime, string notStart, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeDescLimitOffset(int patientConfirmFlag, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByLocalCreateTimeDescLimitOffset(int patientConfirmFlag, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeAscLimitOffset(int patientConfirmFlag, string name, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByLocalCreateTimeAscLimitOffset(int patientConfirmFlag, string idcard, string startTime, string endTime, string notStart, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByLocalCreateTimeAscLimitOffset(int patientConfirmFlag, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByLocalCreateTimeAscLimitOffset(int patientConfirmFlag, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByNamePyDescLimitOffset(int patientConfirmFlag, string name, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByNamePyDescLimitOffset(int patientConfirmFlag, string idcard, string startTime, string endTime, string notStart, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByNamePyDescLimitOffset(int patientConfirmFlag, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByNamePyDescLimitOffset(int patientConfirmFlag, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNameLikeAndLocalCreateTimeBetweenOrderByNamePyAscLimitOffset(int patientConfirmFlag, string name, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndIdCardLikeAndLocalCreateTimeBetweenAndNotIdCardStartingWithOrderByNamePyAscLimitOffset(int patientConfirmFlag, string idcard, string startTime, string endTime, string notStart, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndNumberLikeAndLocalCreateTimeBetweenOrderByNamePyAscLimitOffset(int patientConfirmFlag, string number, string startTime, string endTime, int rowCnt, int offset);

        List<object> GetPatientRecordsByPatientConfirmFlagNotAndLocalCreateTimeBetweenOrderByNamePyAscLimitOffset(int patientConfirmFlag, string startTime, string endTime, int rowCnt, int offset);

        /// <summary>
        /// This list and GetPatientRecordByBirthAndNameAndSex take the same three filters in the
        /// same order, birth first. The list returns object elements, while the single lookup
        /// returns a typed PatientRecord.
        /// </summary>
        List<object> GetPatientRecordsByBirthAndNameAndSex(long birth, string name, int sex);

        /// <summary>
        /// Pairs with CountByIdCard and GetPatientRecordsByIdCard, which take the same single
        /// string.
        /// </summary>
        PatientRecord GetPatientRecordByIdCard(string idcard);

        PatientRecord GetPatientRecordByBirthAndNameAndSex(long birth, string name, int sex);

        /// <summary>
        /// Has the same shape as the name lookup above with number in the name's place; it matches
        /// the CountByNumberAndSexAndBirth filters in a different order.
        /// </summary>
        PatientRecord GetPatientRecordByBirthAndNumberAndSex(long birth, string number, int sex);

        PatientRecord GetPatientRecordById(string id);

        PatientRecord GetPatientReocrdByNameAndNumber(string name, string number);

        PatientRecord GetPatientRecordByNameAndSexAndBirthBetween(string name, string sex, long startTime, long endTime);
    }
}
