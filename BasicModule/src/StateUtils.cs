/*
 * Holds the numeric result codes used with IServerCallback, grouped by range: 0 for success, 9999
 * and 1xxxx for general and account errors, 2xxxx for social and patient errors, and 3xxxx for
 * verification. Callers turn a code into text with ToString before CallBackInCorrect, so
 * ERRCODE_PARAMETERS_ERROR arrives as "10012". The nested enums copy their values from Model
 * enums, so a number can be cast to either enum.
 */
namespace BasicModule
{
    /// <summary>
    /// Shared numeric result codes. They are mutable public statics, so a changed value affects
    /// every caller.
    /// </summary>
    public class StateUtils
    {
        /// <summary>
        /// Every member is static, so an instance carries no state of its own.
        /// </summary>
        public StateUtils() { }
        /// <summary>
        /// 0 is success, matching the server state "0" checked by QuestionnaireManager.
        /// </summary>
        public static int ERRCODE_OK = 0;

        /// <summary>
        /// The 1xxxx range covers general, account and request errors.
        /// </summary>
        public static int ERRCODE_CASH_ERROR = 9999;
        /// <summary>
        /// QuestionnaireBLL reports repository failures, unknown ids and caught exceptions all
        /// under this one code.
        /// </summary>
        public static int ERRCODE_SYS_ERROR = 10000;
        public static int ERRCODE_UNLOGIN = 10001;
        public static int ERRCODE_EXISTING_PHONE = 10002;
        public static int ERRCODE_VERIFYCODE_TOO_OFEN = 10003;
        public static int ERRCODE_VERIFYCODE_FAILED = 10004;
        public static int ERRCODE_VERIFYCODE_TOOOFEN_TODY = 10005;
        public static int ERRCODE_UNEXISTING_PHONE = 10006;
        public static int ERRCODE_PASSWORD_ERROR = 10007;
        public static int ERRCODE_PERMISSION_DENIED = 10008;
        /// <summary>
        /// QuestionnaireBLL reports missing request keys with ERRCODE_PARAMETERS_ERROR (10012), not
        /// with this code.
        /// </summary>
        public static int ERRCODE_LOSS_PARAMETERS = 10009;
        public static int ERRCODE_UPLOAD_PIC_FAILED = 10010;
        public static int ERRCODE_ISNOT_YOUR_SYSMSG = 10011;
        public static int ERRCODE_PARAMETERS_ERROR = 10012;
        public static int ERRCODE_OTHER_ERROR = 10013;
        public static int ERRCODE_ILLEGAL_PHONE = 10014;
        public static int ERRCODE_UNEXISTING_ARTICLE = 10015;
        public static int ERRCODE_COLLECTED_ARTICLE = 10016;
        public static int ERRCODE_UNCONFIRM_PASSWORD = 10017;
        public static int ERRCODE_UNEXISTING_USER = 10018;
        public static int ERRCODE_SMS_SEND_LIMIT = 10019;
        public static int ERRCODE_QRCODE_NOT_OPEN = 10020;
        public static int ERRCODE_REPEATED_BIND = 10021;
        public static int ERRCODE_OTHER_PHONE_BIND = 10022;
        public static int ERRCODE_SEND_EMAIL_FAIL = 10023;
        public static int ERRCODE_INVALID_REQUEST_LINK = 10024;
        public static int ERRCODE_DELETE_DATA_FAIL = 10025;
        public static int ERRCODE_PASSWORD_EXPIRE = 10026;

        /// <summary>
        /// 10027 is not assigned, so the sequence skips one value between ERRCODE_PASSWORD_EXPIRE
        /// and this code.
        /// </summary>
        public static int ERRCODE_TOKEN_EXPIRE = 10028;
        public static int ERRCODE_TOKEN_ERROR = 10029;
        public static int ERRCODE_OTHER_USER_BIND = 10030;
        public static int ERRCODE_USER_NOT_UNBIND = 10031;
        public static int ERRCODE_OTHER_REGION_BIND = 10032;
        public static int ERRCODE_EXIST_INTERFACE_SHEET = 10033;
        public static int ERRCODE_SERVER_MAINTENANCE = 10034;
        public static int ERRCODE_TEMPLATE_IS_EXIST = 10035;

        public static int ERRCODE_REPORT_ARCHIVE = 10036;


        /// <summary>
        /// The 2xxxx range covers social, group, patient and notice errors.
        /// </summary>
        public static int ERRCODE_ITEM_HAS_REFERENCE = 20000;
        public static int ERRCODE_IS_FRIEND = 20001;//两个用户已经是好友
        public static int ERRCODE_ADD_NONFRIEND_USER_TO_GROUP = 20002;
        public static int ERRCODE_HAS_BEEN_IN_GROUP = 20003;
        public static int ERRCODE_GROUP_HAS_BEEN_DELETED = 20004;
        public static int ERRCODE_EXISTING_HEALTH_RECORD = 20005;
        public static int ERRCODE_NOT_YOUR_HEALTH_RECORD = 20006;
        public static int ERRCODE_NOT_YOUR_REMIND = 20007;
        public static int ERRCODE_RELATIONSHIP_UNBIND = 20008;
        public static int ERRCODE_CHATGROUP_NOT_EXIST = 20009;
        /// <summary>
        /// This is a separate value from ERRCODE_PERMISSION_DENIED (10008), so a check for one does
        /// not match the other.
        /// </summary>
        public static int ERRCODE_NO_PERMISSION = 20010;
        public static int ERRCODE_DOCTOR_NOT_EXIST = 20011;
        public static int ERRCODE_GROUP_NOT_EXIST = 20012;
        public static int ERRCODE_PATIENT_HAS_EXIST = 20013;
        public static int ERRCODE_IDCARD_HAS_EXIST = 20014;
        /// <summary>
        /// 20015 to 20017 are not assigned here.
        /// </summary>
        public static int ERRCODE_CREATE_NOTICE_FAIL = 20018;
        public static int ERRCODE_DELETE_NOTICE_FAIL = 20019;
        public static int ERRCODE_MODIFY_NOTICE_FAIL = 20020;
        public static int ERRCODE_CHATSERVER_NOT_CONNECTED = 20021;



        /// <summary>
        /// The 3xxxx range holds verification and number errors.
        /// </summary>
        public static int ERRCODE_UNVERIFIED = 30000;
        public static int ERRCODE_EXISTING_NUMBER = 30001;

        /// <summary>
        /// 检查项目类型，the values of InspectionType.
        /// </summary>
        public enum InspectionTypeEnum
        {
            /// <summary>
            /// Each member holds the matching InspectionType value, so a cast to int and back to
            /// InspectionType keeps the test kind. EVC maps to Bronchodilation, not to a member of
            /// the same name.
            /// </summary>
            FVC = (int)InspectionType.FVC,
            EVC = (int)InspectionType.Bronchodilation,
            MVV = (int)InspectionType.MVV,
            VC = (int)InspectionType.VC
        }

        /// <summary>
        /// 解读申请状态（InspectionSheet.ApplyStatus）
        /// </summary>
        public enum ApplyState
        {
            /// <summary>
            /// The values come from ApplySheetStatus, so a stored ApplyStatus number can be cast
            /// straight to this enum.
            /// </summary>
            ApplyWaiting = (int)global::Model.ApplySheetStatus.APPLY,
            AfterApply = (int)global::Model.ApplySheetStatus.APPROVED
        }

        /// <summary>
        /// This enum has the same two values as ApplyState, so a cast between the two keeps the
        /// state; for example, APPLY and ApplyWaiting are equal as ints.
        /// </summary>
        public enum APPLY_STATUS
        {
            APPLY = (int)global::Model.ApplySheetStatus.APPLY,
            APPROVED = (int)global::Model.ApplySheetStatus.APPROVED
        }




    }
}
