/*
 * Settles a sync conflict by comparing the altered times of the remote and local records. Each
 * time is read through a non-public instance method, found by reflection on the remote object's
 * type and then called on both objects.
 */
using System;
using DataSync.DataSource;
using DataSync.Synchronizer;
using System.Reflection;

namespace DataSync.RealDataSource.DBSynchronizer
{
	public class TimestampCollisionHandler : DBConstant, ICollisionHandler
	{
        /// <summary>
        /// 发生错误时解决冲突
        /// </summary>
        /// <param name="remoteObj">远程对象</param>
        /// <param name="localObj">本地对象</param>
        /// <returns>返回true，则表示本地对象的修改能覆盖远程对象；返回false，则表示本地对象的修改不能覆盖远程对象。</returns>
		public bool handle(MetaData remoteObj, MetaData localObj)
		{
			Type dataType = remoteObj.GetType();
			MethodInfo remoteGetAlteredTime = dataType.GetMethod(METHOD_GET_ALTERED_TIME, 
				BindingFlags.Instance | BindingFlags.NonPublic);
			
			long? remoteAlteredTime = remoteGetAlteredTime.Invoke(remoteObj, null) as long?;
			long? localAlteredTime = remoteGetAlteredTime.Invoke(localObj, null) as long?;
			// 消除10秒的误差
            if (remoteAlteredTime.Value <= (localAlteredTime.Value+10))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
