/*
 * Keeps one value per thread in a synchronized Hashtable keyed by the current Thread object, so
 * each thread reads only its own entry, which stays until that thread sets a new value or calls
 * Remove.
 */
using System;
using System.Collections;
using System.Threading;

namespace DataSync.RealDataSource
{
    /// <summary>
    /// 可清除的线程局部变量
    /// </summary>
    /// <typeparam name="T">数据类型</typeparam>
    public class CleanableThreadLocal<T>
    {
        /// <summary>
        /// 值表
        /// </summary>
        private Hashtable _valueTable = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// 对象
        /// </summary>
        public T Value
        {
            get 
            {
                return (T)_valueTable[Thread.CurrentThread];
            }
            set 
            {
                // Hashtable.Add throws on an existing key, so this thread's earlier value is
                // removed first.
                if (_valueTable.Contains(Thread.CurrentThread))
                {
                    _valueTable.Remove(Thread.CurrentThread);
                }
                _valueTable.Add(Thread.CurrentThread, value);
            }
        }

        public void Remove()
        {
            _valueTable.Remove(Thread.CurrentThread);
        }
    }
}
