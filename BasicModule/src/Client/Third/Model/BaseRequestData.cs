namespace BasicModule.Client.Third.Model
{
    /// <summary>
    /// POST 数据包里流的数据结构
    /// </summary>
    public class BaseRequestData
    {
        /// <summary>
        /// 请求是否成功(函数执行结果)
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// 返回的信息(函数执行返回的信息)
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 数据包数据(返回的结果集，json格式)
        /// </summary>
        public object Data { get; set; }
       
    }
}
