/*
 * Flat transfer shape for one client message; Id is nullable, unlike the other ints, and IsRead is
 * an int rather than a bool.
 */
namespace BasicModule.Client.Message
{
    /// <summary>
    ///Table: t_client_message 的描叙： 【xx管理信息表】
    /// </summary>
    public class MessageAPIModel
    {

        public int? Id{get;set;}
        public string Content{get;set;}
        public int MessageType{get;set;}
        public int IsRead{get;set;}
        public string Title{get;set;}
        public string Data{get;set;}
        public int UserId{get;set;}

        }
}
