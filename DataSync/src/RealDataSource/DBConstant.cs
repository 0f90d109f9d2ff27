using System;
using DataSync.DBConnector;

namespace DataSync.RealDataSource
{
    /// <summary>
    /// 数据库常量
    /// </summary>
    public class DBConstant
    {
        /// <summary>
        /// 字段 创建时间
        /// </summary>
        protected const string COLUMN_CREATED_TIME = "sys_created_time";

        /// <summary>
        /// 字段 修改时间
        /// </summary>
        protected const string COLUMN_ALTERED_TIME = "sys_altered_time";

        /// <summary>
        /// 字段 是否修改
        /// </summary>
        protected const string COLUMN_ALTERED = "sys_altered";

        /// <summary>
        /// 字段 文档版本
        /// </summary>
        protected const string COLUMN_ALTER_VERSION = "sys_alterversion";

        /// <summary>
        /// 字段 远程标识
        /// </summary>
        protected const string COLUMN_REMOTE_ID = "sys_remote_id";

        /// <summary>
        /// 字段 远程版本
        /// </summary>
        protected const string COLUMN_REMOTE_VERSION = "sys_remoteversion";

        /// <summary>
        /// 字段 状态
        /// </summary>
        protected const string COLUMN_STATE = "sys_state";

        /// <summary>
        /// 字段 本地标识
        /// </summary>
        protected const string COLUMN_LOCAL_ID = "id";

        /// <summary>
        /// 类型 整数
        /// </summary>
        protected const string TYPE_INT = "INT";

        /// <summary>
        /// 类型 长整数
        /// </summary>
        protected const string TYPE_BIGINT = "BIGINT";

        /// <summary>
        /// 类型 较小整数
        /// </summary>
        protected const string TYPE_TINYINT = "TINYINT";

        /// <summary>
        /// 类型 文本
        /// </summary>
        protected const string TYPE_TEXT = "TEXT";

        /// <summary>
        /// 类型 布尔
        /// </summary>
        protected const string TYPE_BOOLEAN = "Boolean";

        /// <summary>
        /// 方法 设置创建时间
        /// </summary>
        protected const string METHOD_SET_CREATED_TIME = "SetCreatedTime";

        /// <summary>
        /// 方法 获取创建时间
        /// </summary>
        protected const string METHOD_GET_CREATED_TIME = "GetCreatedTime";

        /// <summary>
        /// 方法 设置修改时间
        /// </summary>
        protected const string METHOD_SET_ALTERED_TIME = "SetAlteredTime";

        /// <summary>
        /// 方法 获取修改时间
        /// </summary>
        protected const string METHOD_GET_ALTERED_TIME = "GetAlteredTime";

        /// <summary>
        /// 方法 设置修改标志
        /// </summary>
        protected const string METHOD_SET_ALTERED = "SetAltered";

        /// <summary>
        /// 方法 获取修改标志
        /// </summary>
        protected const string METHOD_GET_ALTERED = "GetAltered";

        /// <summary>
        /// 方法 设置文档版本
        /// </summary>
        protected const string METHOD_SET_ALTER_VERSION = "SetAlterVersion";

        /// <summary>
        /// 方法 获取文档版本
        /// </summary>
        protected const string METHOD_GET_ALTER_VERSION = "GetAlterVersion";
        
        /// <summary>
        /// 方法 设置远程标识
        /// </summary>
        protected const string METHOD_SET_REMOTE_ID = "SetRemoteId";

        /// <summary>
        /// 方法 获取远程标识
        /// </summary>
        protected const string METHOD_GET_REMOTE_ID = "GetRemoteId";

        /// <summary>
        /// 方法 设置远程版本
        /// </summary>
        protected const string METHOD_SET_REMOTE_VERSION = "SetRemoteVersion";

        /// <summary>
        /// 方法 获取远程版本
        /// </summary>
        protected const string METHOD_GET_REMOTE_VERSION = "GetRemoteVersion";

        /// <summary>
        /// 方法 设置状态
        /// </summary>
        protected const string METHOD_SET_STATE = "SetState";

        /// <summary>
        /// 方法 获取状态
        /// </summary>
        protected const string METHOD_GET_STATE = "GetState";

        /// <summary>
        /// 方法 设置本地标识
        /// </summary>
        protected const string METHOD_SET_LOCAL_ID = "SetLocalId";

        /// <summary>
        /// 方法 获取本地标识
        /// </summary>
        protected const string METHOD_GET_LOCAL_ID = "GetLocalId";
        
        /// <summary>
        /// 字段 Id
        /// </summary>
        protected const string FIELD_ID = "Id";

        /// <summary>
        /// 执行变化通知时的id列表
        /// </summary>
        protected const string ID_LIST = "id_list";

        /// <summary>
        /// 执行变化通知时的时间戳列表
        /// </summary>
        protected const string TIMESTAMP_LIST = "timestamp_list";
    }
}
